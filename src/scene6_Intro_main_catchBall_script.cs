/*
 * Drives the catch-ball intro. Start sets this object's AudioSource volume from the stored effect
 * volume and plays the star intro animation. catched plays the success chain only for the first
 * catch, reported by the collider's count, and nextBtn sets player state flag 7, saves and loads
 * the catch-ball game scene. readLines, bottomBar and playSoundEffect are public hooks that play a
 * voice clip by index, place the ball or play S6_intro_06, and forward to the sound manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene6_Intro_main_catchBall_script : MonoBehaviour
{
    public bool falling ;
    public bool currectBall = true;
    private int fallSpeed = 30;
    [SerializeField] private AudioClip[] lines_audClip_array;
    [SerializeField] private GameObject starObj;
    [SerializeField] private GameObject fallBall_obj;
    [SerializeField] private GameObject fallBallAbtObj;
    [SerializeField] private GameObject nextBtnObj;
    [SerializeField] private Sprite dirtyLid;
    [SerializeField] private Sprite brokenLid;
    [SerializeField] private Sprite clearLid;
    [SerializeField] private Sprite secondAbt;
    private AudioSource main_audSor;
    private int fallSpeedTimer;
    // Start is called before the first frame update
    void Start()
    {
        main_audSor = gameObject.GetComponent<AudioSource>();
        // Stored volume is on a 0–100 scale: 80 gives 0.8.
        main_audSor.volume = GameData.soundEffectAudVal_num/100.0f;
        soundManager_script.soundManagerScript.setVol();
        starObj.GetComponent<Animator>().Play("star_intro");
    }
    public void catched(int catched_num){
        if (catched_num == 1)
        {
            starObj.GetComponent<Animator>().Play("star_spike5");
            soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);
            gameObject.GetComponent<Animator>().Play("S6_intro_04"); 
        }
        else
        {
            gameObject.GetComponent<Animator>().Play("S6_intro_05_wrong");
        }
    }
    public void bottomBar(){
        if (currectBall)
        {
            // With currectBall true, the falling ball is placed at (24,69) instead of playing the
            // S6_intro_06 animation.
            fallBall_obj.transform.localPosition = new Vector3(24.0f, 69.0f, 0.0f);
        }
        else
        {
            gameObject.GetComponent<Animator>().Play("S6_intro_06");
        }
    }
    public void nextBtn(){
        GameData.playerState_bool_array[7] = true;
        dataSave_script.saveAllData();
        SceneManager.LoadScene("chinAbt_06_catchBall");
    }
    public void readLines(int targetLines){
        // targetLines must be a valid index into lines_audClip_array.
        main_audSor.clip = lines_audClip_array[targetLines];
        main_audSor.Play();
    }
    public void playSoundEffect(int trigerSound){
        soundManager_script.soundManagerScript.playSoundEffect(trigerSound);
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
