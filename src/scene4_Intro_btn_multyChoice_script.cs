/*
 * Counts clicks on this button and passes the button number and count to the multiple-choice intro
 * manager. Button 2 hides itself after every click, and its count is kept while it is hidden.
 */
using UnityEngine;

public class scene4_Intro_btn_multyChoice_script : MonoBehaviour
{
    [SerializeField]
    private int btn_num;
    private int enterTime_num;

    private void OnMouseDown()
    {
        enterTime_num++;
        GameObject.Find("intro_Maniger").GetComponent<scene4_Intro_main_multyChoice_script>().btnDown(btn_num, enterTime_num);
        if (btn_num == 2)
        {
            gameObject.SetActive(false);
        }
    }
}
