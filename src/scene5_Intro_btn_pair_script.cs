/*
 * Counts clicks on this button and passes the button number and count to the pair intro manager,
 * found by the name "intro_maneger".
 */
using UnityEngine;

public class scene5_Intro_btn_pair_script : MonoBehaviour
{
    [SerializeField]
    private int btn_num;
    private int enterTime_num;
    private void OnMouseDown()
    {
        enterTime_num++;
        GameObject.Find("intro_maneger").GetComponent<scene5_Intro_main_pair_script>().btnDown(btn_num, enterTime_num);
    }
}
