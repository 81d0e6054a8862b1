/*
 * Forwards clicks to the pair scene manager's btnDown, but only while the setup box is closed.
 */
using UnityEngine;

public class scene5_formal_btn_pair_script : MonoBehaviour
{
    [SerializeField]
    private int btn_num;

    private void OnMouseDown()
    {
        if (!GameData.setUpBox_bool)
        {
            GameObject.Find("scene_manager").GetComponent<scene5_formal_main_pair_script>().btnDown(btn_num);
        }
    }
}
