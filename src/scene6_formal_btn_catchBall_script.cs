/*
 * Clicking this object goes back to the menu through the scene manager, unless the setup box is
 * open.
 */
using UnityEngine;

public class scene6_formal_btn_catchBall_script : MonoBehaviour
{
    [SerializeField] private int btnNum;
    void OnMouseDown()
    {
        if (!GameData.setUpBox_bool)
        {
            GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().batckToMenu();
        }
    }
}
