/*
 * Runs the reading intro. Button 1 moves the Animator to the next intro state and button 2 loads
 * the formal reading scene. playLines and readAbt each swap a clip on one cached AudioSource and
 * play it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class scene3_Intro_main_reading_script : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] lines_audClip_array;
    [SerializeField]
    private AudioClip readAbt_audClip;

    private AudioSource main_audSor;

    private int stateNum;
    // Start is called before the first frame update
    void Start()
    {
        // The AudioSource is cached here, so playLines and readAbt must not run before Start, or
        // main_audSor is still null.
        main_audSor = gameObject.GetComponent<AudioSource>();
        main_audSor.volume = GameData.soundEffectAudVal_num / 100f;
    }

    public void btnDown(int btn_num)
    {
        if (btn_num == 1)
        {
            gameObject.GetComponent<Animator>().Play("S3_intro_02");
        }
        else if (btn_num == 2)
        {
            SceneManager.LoadScene("chinAbt_03_reading");
        }
    }
    public void playLines(int targetLineNum)
    {
        main_audSor.clip = lines_audClip_array[targetLineNum];
        main_audSor.Play();
    }
    public void readAbt()
    {
        main_audSor.clip = readAbt_audClip;
        main_audSor.Play();
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
