/*
 * Plays the pairing tutorial. btnDown maps each button and its own click count to an Animator
 * state and turns coin-following on or off. On the second click of button 3 it saves flag 6 and
 * loads the pair scene. While following is on, Update moves the cursor coin with the mouse, scaled
 * to the screen width.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene5_Intro_main_pair_script : MonoBehaviour
{
    [SerializeField]
    private GameObject cursorCoin_obj;
    [SerializeField]
    private AudioClip[] lines_audClip_array;

    private AudioSource main_audSor;

    private bool follow_bool;

    private float scale_flo;

    // Start is called before the first frame update
    void Start()
    {
        // Scale relative to a screen 1920 pixels wide; a width of 1280 gives about 0.667.
        scale_flo = Screen.width / 1920f;

        soundManager_script.soundManagerScript.setVol();
        main_audSor = gameObject.GetComponent<AudioSource>();
        main_audSor.volume = GameData.soundEffectAudVal_num / 100f;
    }

    // Update is called once per frame
    void Update()
    {
        if (follow_bool)
        {
            // The mouse position is centred on the screen, divided by 10 and by scale_flo, so the
            // right edge maps to x 96 on both a 1920-wide and a 1280-wide screen.
            cursorCoin_obj.transform.localPosition = new Vector3((Input.mousePosition.x / 10) - (Screen.width / 20), (Input.mousePosition.y / 10) - (Screen.height / 20)) / scale_flo;
        }
    }
    public void btnDown(int btn_num, int enterTime_num)
    {
        if (btn_num == 1)
        {
            follow_bool = true;

            if (enterTime_num == 1)
            {
                gameObject.GetComponent<Animator>().Play("S5_intro_03");
            }
            else if (enterTime_num == 2)
            {
                gameObject.GetComponent<Animator>().Play("S5_intro_06");
            }
        }
        else if (btn_num == 2)
        {
            follow_bool = false;
            // Stopping parks the coin at a fixed local position.
            cursorCoin_obj.transform.localPosition = new Vector3(-100, -66, 0);

            if (enterTime_num == 1)
            {
                gameObject.GetComponent<Animator>().Play("S5_intro_04");
            }
            else if (enterTime_num == 2)
            {
                gameObject.GetComponent<Animator>().Play("S5_intro_07");
            }
        }
        else if (btn_num == 3)
        {
            if (enterTime_num == 1)
            {
                gameObject.GetComponent<Animator>().Play("S5_intro_05");
            }
            else if (enterTime_num == 2)
            {
                // Flag 6 is saved before the load so the tutorial counts as done.
                GameData.playerState_bool_array[6] = true;
                dataSave_script.saveAllData();
                SceneManager.LoadScene("chinAbt_05_pair");
            }
        }
    }
    public void readLines(int targetLines)
    {
        main_audSor.clip = lines_audClip_array[targetLines];
        main_audSor.Play();
    }
    public void playSoundEffect(int trigerSound)
    {
        soundManager_script.soundManagerScript.playSoundEffect(trigerSound);
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
