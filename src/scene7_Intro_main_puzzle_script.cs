/*
 * Runs the scene7 puzzle intro: buttons report their number and own press count, and btnDown maps
 * a first or second press to an animator state, mouse-following of the slate, or a sound. Button
 * 4's second press saves a player flag and loads the puzzle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class scene7_Intro_main_puzzle_script : MonoBehaviour
{
    [SerializeField] private AudioClip[] lines_audClip_array;
    [SerializeField] private GameObject slate_obj;

    private AudioSource main_audSor;
    private bool follow_bool = false;
    /// <summary>
    /// Screen width relative to 1920; a 960-pixel-wide screen gives 0.5, scaling the slate's fixed
    /// offset from the mouse.
    /// </summary>
    private float scale_flo = (float)Screen.width / 1920;

    private void Start()
    {
        main_audSor = this.gameObject.GetComponent<AudioSource>();      // put the audio component into a local variable
        // The saved value is on a 0 to 100 scale, so 80 becomes 0.8.
        main_audSor.volume = GameData.soundEffectAudVal_num / 100f;     // change the volumn of intro audio to the designated value

        soundManager_script.soundManagerScript.setVol();                // change the volumn of intro audio to the designated value
    }

    public void readLines(int targetLines)
    {
        // targetLines indexes the clip array directly, so it must be within its length.
        main_audSor.clip = lines_audClip_array[targetLines];
        main_audSor.Play();
    }

    private void Update()
    {
        if(follow_bool)
        {
            // Mouse pixels are divided by 10, recentred by half the screen (integer division),
            // plus a scaled offset: at the centre of 1920x1080, x is 96 - 96 - 10 = -10 and y is
            // 54 - 54 + 10 = 10.
            slate_obj.transform.localPosition = new Vector3((Input.mousePosition.x / 10) - Screen.width / 20 - 10 * scale_flo, (Input.mousePosition.y / 10) - Screen.height / 20 + 10 * scale_flo, 0f); //  follow the mouse
        }
    }

    public void btnDown(int btn_num, int trigerTime_num)
    {
        if(btn_num == 1)
        {
            // Following starts on any press of button 1, including counts past 2 that play no
            // animation.
            follow_bool = true;

            if(trigerTime_num == 1)
            {
                this.gameObject.GetComponent<Animator>().Play("S7_intro_03");
            }
            else if(trigerTime_num == 2)
            {
                this.gameObject.GetComponent<Animator>().Play("S7_intro_07");
            }
        }
        else if(btn_num == 2)
        {
            follow_bool = false;

            if (trigerTime_num == 1)
            {
                slate_obj.transform.localPosition = new Vector3(55, 0, 0f);							// change the position of the slate 

                this.gameObject.GetComponent<Animator>().Play("S7_intro_04");
            }
            else if (trigerTime_num == 2)
            {
                this.gameObject.GetComponent<Animator>().Play("S7_intro_08");
            }
        }
        else if(btn_num == 3)
        {
            if (trigerTime_num == 1)
            {
                soundManager_script.soundManagerScript.playSoundEffect(4);

                this.gameObject.GetComponent<Animator>().Play("S7_intro_05");
            }
            else if (trigerTime_num == 2)
            {
                soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);

                this.gameObject.GetComponent<Animator>().Play("S7_intro_09");
            }
        }
        else if(btn_num == 4)
        {
            if (trigerTime_num == 1)
            {
                this.gameObject.GetComponent<Animator>().Play("S7_intro_06");
            }
            else if (trigerTime_num == 2)
            {
                // The flag is set first so it is included in the save before the puzzle scene
                // loads.
                GameData.playerState_bool_array[8] = true;

                dataSave_script.saveAllData();

                SceneManager.LoadScene("chinAbt_07_puzzle");
            }
        }
    }

    public void quitGame()
    {
        Application.Quit();
    }

}
