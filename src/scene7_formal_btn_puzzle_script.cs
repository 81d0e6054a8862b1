/*
 * Forwards a press on this collider, with its configured button number, to the scene7 puzzle
 * manager, unless the setup box is open.
 */
using UnityEngine;

public class scene7_formal_btn_puzzle_script : MonoBehaviour
{
    [SerializeField] private int btn_num;

    private void OnMouseDown()                                                                     // detect mouse press down
    {
        if (!GameData.setUpBox_bool)
        {
            GameObject.Find("scene_manager").GetComponent<scene7_formal_main_puzzle_script>().btnDown(btn_num);
        }
    }
}
