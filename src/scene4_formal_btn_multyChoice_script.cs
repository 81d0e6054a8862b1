/*
 * Forwards clicks to the quiz manager's btnDown only while the setup box is closed, so input
 * behind that box is ignored.
 */
using UnityEngine;

public class scene4_formal_btn_multyChoice_script : MonoBehaviour
{
    [SerializeField]
    private int btn_num;
    private void OnMouseDown()
    {
        if (!GameData.setUpBox_bool)
        {
            GameObject.Find("scene_manager").GetComponent<scene4_formal_main_multyChoice_script>().btnDown(btn_num);
        }
    }
}
