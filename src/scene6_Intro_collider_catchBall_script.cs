/*
 * Moves the catcher between six slots with the arrow keys and reports each trigger entry to the
 * intro manager with a running count.
 */
using UnityEngine;

public class scene6_Intro_collider_catchBall_script : MonoBehaviour
{
    private int catch_num;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The count is never reset, so only the first entry arrives as 1; later ones make catched
        // play S6_intro_05_wrong.
        catch_num += 1;
        GameObject.Find("intro_maneger").GetComponent<scene6_Intro_main_catchBall_script>().catched(catch_num);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("left"))
        {
            transform.localPosition = new Vector3(transform.localPosition.x - 25.0f, -48.0f, 0.0f);
            // Steps of 25 give the slots -49, -24, 1, 26, 51 and 76, and stepping past either end
            // wraps to the other.
            if(transform.localPosition.x < -49.0f){
                transform.localPosition = new Vector3(76, -48.0f, 0.0f);
            }
        }
        if (Input.GetKeyDown("right"))
        {
            transform.localPosition = new Vector3(transform.localPosition.x + 25.0f, -48.0f, 0.0f);
            if(transform.localPosition.x > 76.0f){
                transform.localPosition = new Vector3(-49, -48.0f, 0.0f);
            }
        }
    }
}
