/*
 * Plays the multiple-choice tutorial. btnDown receives a button number with that button's click
 * count, and each pair selects a fixed Animator state, a sound effect or, on the third click of
 * button 2, saves flag 2 and loads the real quiz. Counts with no matching branch, such as a third
 * click of button 1, do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene4_Intro_main_multyChoice_script : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] lines_audClip_array;
    [SerializeField]
    private GameObject diamondObj;
    [SerializeField]
    private GameObject nextBtnObj;
    [SerializeField]
    private GameObject meteorObj;

    private AudioSource main_audSor;

    // Start is called before the first frame update
    void Start()
    {
        soundManager_script.soundManagerScript.setVol();
        main_audSor = gameObject.GetComponent<AudioSource>();
        main_audSor.volume = GameData.soundEffectAudVal_num / 100f;

        diamondObj.GetComponent<Animator>().Play("diamond_introIdle");
    }

    public void readLines(int targetLines)
    {
        main_audSor.clip = lines_audClip_array[targetLines];
        main_audSor.Play();
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void btnDown(int btn_num, int triger_num)
    {
        // The first click of button 1 plays the star sound and a diamond with five chips; the
        // second plays the wrong sound.
        if (btn_num == 1)
        {
            if(triger_num == 1)
            {
                soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);
                gameObject.GetComponent<Animator>().Play("S4_intro_03");
                diamondObj.GetComponent<Animator>().Play("diamond_chip5");
                // acquireChip is set alongside the diamond_chip5 state so the Animator parameter
                // matches the five chips shown.
                diamondObj.GetComponent<Animator>().SetInteger("acquireChip", 5);
            }
            else if(triger_num == 2)
            {
                soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);
                gameObject.GetComponent<Animator>().Play("S4_intro_05");
            }
        }
        else if (btn_num == 2)
        {
            if(triger_num == 1)
            {
                // The first click of button 2 returns the diamond to idle, clearing the chips
                // shown by button 1.
                diamondObj.GetComponent<Animator>().Play("diamond_introIdle");
                gameObject.GetComponent<Animator>().Play("S4_intro_04");
            }
            else if(triger_num == 2)
            {
                gameObject.GetComponent<Animator>().Play("S4_intro_06");
            }
            else if(triger_num == 3)
            {
                GameData.playerState_bool_array[2] = true;
                dataSave_script.saveAllData();

                SceneManager.LoadScene("chinAbt_04_multyChoice");
            }
        }
    }
    public void meteorExplode()
    {
        meteorObj.GetComponent<Animator>().Play("meteor_explode");
    }
}
