/*
 * One script serves three trigger colliders, chosen by collider_num. Collider 1 asks the scene
 * manager to spawn a falling ball, 2 is the arrow-key catcher that hands caught objects to
 * ancerCollide, and 3 reports an object to dltAnsBox and destroys it. All of this is ignored while
 * the setup box is open.
 */
using UnityEngine;

public class scene6_formal_collider_catchBall_script : MonoBehaviour
{
    [SerializeField] private int collider_num;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!GameData.setUpBox_bool)
        {
            if(collider_num == 1){
                GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().sponFallBall();
            }else if(collider_num == 2){
                // Turning off the caught object's collider first stops it from raising further
                // trigger events.
                collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().ancerCollide(collision.gameObject);
            }else if(collider_num == 3){
                GameObject.Find("scene_manager").GetComponent<scene6_formal_main_catchBall_script>().dltAnsBox();
                Destroy(collision.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameData.setUpBox_bool)
        {
            // Only the catcher (2) moves, with the same six-slot wrap between -49 and 76 as the
            // intro catcher.
            if (Input.GetKeyDown("left") && (collider_num == 2))
            {
                transform.localPosition = new Vector3(transform.localPosition.x - 25.0f, -48.0f, 0.0f);
                if(transform.localPosition.x < -49.0f){
                    transform.localPosition = new Vector3(76, -48.0f, 0.0f);
                }
            }
            if (Input.GetKeyDown("right") && (collider_num == 2))
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 25.0f, -48.0f, 0.0f);
                if(transform.localPosition.x > 76.0f){
                    transform.localPosition = new Vector3(-49, -48.0f, 0.0f);
                }
            }
        }
    }
}
