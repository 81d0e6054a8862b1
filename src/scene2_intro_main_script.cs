/*
 * Runs the second scene's intro. On start it syncs the volumes and uses the saved player-state
 * flags to pick which intro animation to play. The public methods then play voice lines and sound
 * effects when called. btnDown either moves the Animator to another state or records progress,
 * saves and loads the next scene. All voice lines share main_audSor, so starting a line cuts off
 * the one before it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene2_intro_main_script : MonoBehaviour
{
    //聲音物件陣列
    [SerializeField]
    private AudioClip[] lines_audClip_array1;
    [SerializeField]
    private AudioClip[] lines_audClip_array2;
    [SerializeField]
    private AudioClip[] lines_audClip_array3;
    [SerializeField]
    private AudioClip[] soundEffect_array;

    //物件
    [SerializeField]
    private GameObject unit_scroll_obj;

    [SerializeField]
    private AudioSource main_audSor;//獨唱

    private void Start()
    {
        //子項目檢查
        soundManager_script.soundManagerScript.setVol();
        // Dividing by 100f gives a fractional volume, so a stored setting of 80 becomes 0.8.
        main_audSor.volume = GameData.soundEffectAudVal_num / 100f;

        //方法判斷段
        if (!GameData.playerState_bool_array[0])
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_01_01");
        }
        else if (!GameData.playerState_bool_array[2])
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_02_01");
        }
        else if (!GameData.playerState_bool_array[4])
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_03_01");
        }


    }
    public void playSoundEffect(int targetSound)
    {
        soundManager_script.soundManagerScript.playSoundEffect(targetSound);
    }
    public void playLinesA1(int targetLineNum)
    {
        // targetLineNum indexes the first line array directly, so it must be within that array's
        // length or the access throws.
        main_audSor.clip = lines_audClip_array1[targetLineNum];
        main_audSor.Play();
    }
    public void playLinesA2(int targetLineNum)
    {
        main_audSor.clip = lines_audClip_array2[targetLineNum];
        main_audSor.Play();
    }
    public void playLinesA3(int targetLineNum)
    {
        main_audSor.clip = lines_audClip_array3[targetLineNum];
        main_audSor.Play();
    }
    public void btnDown(int targetBtnNum)
    {
        if (targetBtnNum == 1)
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_01_03");
        }
        else if (targetBtnNum == 2)
        {
            // Flag 0 is set before saving, so the first intro is skipped on later visits.
            GameData.playerState_bool_array[0] = true;
            dataSave_script.saveAllData();

            SceneManager.LoadScene("chinAbt_03_reading_intro");
        }
        else if (targetBtnNum == 3)
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_02_02");
        }
        else if (targetBtnNum == 4)
        {
            // Button 4 sets unit 1 and stage 4 but changes no flags; the multiple-choice intro
            // sets flag 2 itself when it finishes.
            GameData.unitNum = 1;
            GameData.stageNum = 4;

            SceneManager.LoadScene("chinAbt_04_multyChoice_intro");
        }
        else if (targetBtnNum == 5)
        {
            gameObject.GetComponent<Animator>().Play("S2_intro_03_02");
        }
        else if (targetBtnNum == 6)
        {
            GameData.playerState_bool_array[4] = true;
            dataSave_script.saveAllData();

            SceneManager.LoadScene("chinAbt_08_scoreBoard_intro");
        }
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
