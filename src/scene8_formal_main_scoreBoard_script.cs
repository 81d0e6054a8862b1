/*
 * Runs the score board that pages through five units, showing each unit's four treasure and crown
 * counts from GameData. unit_num is 1-based and indexes rows as unit_num-1; nextPage and prePage
 * change it and redraw the page through setUpStage. Start has two paths. After a stage
 * (GameData.scoreStageAni_bool), it opens on GameData.unitNum, starts the finish animation, plays
 * one of two narration lines and clears the flag so this path runs once. Otherwise it starts music
 * 0 and opens on unit 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scene8_formal_main_scoreBoard_script : MonoBehaviour
{
    [SerializeField] private GameObject next_btn ;
    [SerializeField] private GameObject pre_btn ;
    [SerializeField] private GameObject unit_txt ;
    [SerializeField] private GameObject finish_img ;
    [SerializeField] private GameObject bg_obj ;
    [SerializeField] private GameObject door_obj;
    
    [SerializeField] private GameObject[] treasureArray;
    [SerializeField] private GameObject[] crownArray;
    [SerializeField] private GameObject[] treasureTextArray;
    [SerializeField] private GameObject[] crownTextArray;
    [SerializeField] private Sprite clearCrown;
    [SerializeField] private Sprite noneCrown;
    [SerializeField] private Sprite cave;
    [SerializeField] private Sprite treasureBag;
    [SerializeField] private Sprite allTreasure;
    [SerializeField] private AudioClip[] lines_audClip_array;

    private AudioSource mainAudSor;

    private int unit_num=1;
    void Start()
    {
        soundManager_script.soundManagerScript.setVol();
        

        // The door is hidden once unit 1's first crown count reaches 3, and also whenever the
        // finish-animation path runs.
        if(GameData.crown_num_array[0][0]>=3)
        {
            this.door_obj.SetActive(false);
        }

        if(GameData.scoreStageAni_bool)
        {
            this.door_obj.SetActive(false);
            GameData.scoreStageAni_bool = false;
            this.mainAudSor = this.gameObject.GetComponent<AudioSource>();
            this.mainAudSor.volume = GameData.soundEffectAudVal_num/100f;


            this.unit_num = GameData.unitNum;
            this.setUpStage();
            this.gameObject.GetComponent<Animator>().SetBool("finish",true);
            // Player flag 9 picks the narration, clip 0 when unset and clip 1 when set. The same
            // flag picks the treasure background in setUpStage.
            if(!GameData.playerState_bool_array[9])
            {
                this.mainAudSor.clip = this.lines_audClip_array[0];
                this.mainAudSor.Play();
            }
            else
            {
                this.mainAudSor.clip = this.lines_audClip_array[1];
                this.mainAudSor.Play();
            }
        }
        else
        {
            soundManager_script.soundManagerScript.setBgm(0);
            this.setUpStage();
        }
    }
    /// <summary>
    /// unit_num stays within 1–5 only because setUpStage hides the next button at 5 and the
    /// previous button at 1.
    /// </summary>
    public void nextPage()
    {
        soundManager_script.soundManagerScript.playSoundEffect(8);
        this.unit_num++;
        this.setUpStage();
    }
    public void prePage()
    {
        soundManager_script.soundManagerScript.playSoundEffect(8);
        this.unit_num--;
        this.setUpStage();
    }
    /// <summary>
    /// Unlike the intro board's toMenu, this method does not save before loading the menu.
    /// </summary>
    public void toMenu()
    {
        
        GameData.showMap_bool =false;
        SceneManager.LoadScene("chinAbt_02_menu");
    
    }
    private void setUpStage()
    {
        // Page 1 hides only the previous button and page 5 only the next button. Any middle page
        // shows both again, so going from 5 to 4 brings back the next button.
        if(this.unit_num==1)
        {
            this.pre_btn.SetActive(false);
        }
        else if(this.unit_num==5)
        {
            this.next_btn.SetActive(false);
        }
        else
        {
            this.next_btn.SetActive(true);
            this.pre_btn.SetActive(true);
        }
        this.unit_txt.GetComponent<Text>().text = this.unit_num.ToString();
        // A unit counts as finished when its column 3 has three or more crowns, and its page shows
        // the finish stamp. Otherwise the finish stamp is hidden until showStamp runs.
        if(GameData.crown_num_array[this.unit_num-1][3]>=3)
        {
            this.finish_img.SetActive(true);
            if(!GameData.playerState_bool_array[9])
            {
                this.bg_obj.GetComponent<SpriteRenderer>().sprite = this.treasureBag;
            }
            else
            {
                this.bg_obj.GetComponent<SpriteRenderer>().sprite = this.allTreasure;
            }
        }
        else
        {
            this.bg_obj.GetComponent<SpriteRenderer>().sprite = this.cave;
            this.finish_img.SetActive(false);
        }
        // Each treasure slot hides its icon and blanks its text at zero and shows both otherwise.
        // Crowns always stay visible and switch between the noneCrown and clearCrown sprites.
        for(int i=0;i<4;i++)
        {
            if(GameData.treasure_num_array[this.unit_num-1][i] == 0)
            {
                this.treasureArray[i].SetActive(false);
                this.treasureTextArray[i].GetComponent<Text>().text = "";
            }
            else
            {
                this.treasureArray[i].SetActive(true);
                this.treasureTextArray[i].GetComponent<Text>().text = GameData.treasure_num_array[this.unit_num-1][i].ToString();
            }

            if(GameData.crown_num_array[this.unit_num-1][i] == 0)
            {
                this.crownArray[i].GetComponent<Image>().sprite = this.noneCrown;
                this.crownTextArray[i].GetComponent<Text>().text = "";
            }
            else
            {
                this.crownArray[i].GetComponent<Image>().sprite = this.clearCrown;
                this.crownTextArray[i].GetComponent<Text>().text = GameData.crown_num_array[this.unit_num-1][i].ToString();
            }
        }
    }
    public void playBGM()
    {
        soundManager_script.soundManagerScript.setBgm(0);
    }
    public void quitGame()
    {
        Application.Quit(); 
    }
    public void soundEffect(int targetEffect)
    {
        soundManager_script.soundManagerScript.playSoundEffect(targetEffect);
    }
    public void showStamp()
    {
        this.finish_img.SetActive(true);
    }
}
