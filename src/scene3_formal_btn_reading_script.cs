/*
 * Sends a click on this collider to readbtns on the scene_manager object's reading script, with
 * the button number chosen in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class scene3_formal_btn_reading_script : MonoBehaviour
{
    [SerializeField]
    private int btnNum;

    private void OnMouseDown()
    {
        GameObject.Find("scene_manager").GetComponent<scene3_formal_main_reading_script>().readbtns(btnNum);
    }

}
