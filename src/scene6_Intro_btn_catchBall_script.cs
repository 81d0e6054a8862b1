/*
 * Clicking this collider calls nextBtn on the object named intro_maneger.
 */
using UnityEngine;

public class scene6_Intro_btn_catchBall_script : MonoBehaviour
{
    void OnMouseDown()
    {
        GameObject.Find("intro_maneger").GetComponent<scene6_Intro_main_catchBall_script>().nextBtn();
    }
}
