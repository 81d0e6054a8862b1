/*
 * Forwards a click on this collider to the reading intro manager, found by the object name
 * "intro_maniger", with the button number set in the Inspector.
 */
using UnityEngine;

public class scene3_Intro_btn_reading_script : MonoBehaviour
{
    [SerializeField]
    private int btnNum;
    private void OnMouseDown()
    {
            GameObject.Find("intro_maniger").GetComponent<scene3_Intro_main_reading_script>().btnDown(btnNum);
    }
}
