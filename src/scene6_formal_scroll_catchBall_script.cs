/*
 * Relays calls to the scene6 catch-ball main script on the object named scene_manager: starting
 * the fall, swapping the scroll image, and showing the start button.
 */
using UnityEngine;

public class scene6_formal_scroll_catchBall_script : MonoBehaviour
{
    public void startGame()
    {
        // Falling is switched on before the first ball spawns, so FixedUpdate can begin dropping
        // it.
        GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().falling_bool = true;
        GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().sponFallBall();
    }

    public void changeImg()
    {
        GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().changeScrollImg();
    }

    public void showStartBtn()
    {
        GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().scrollIdle();  // ready to start
    }
}
