/*
 * Shows unit 1's treasure and crown counts on the intro score board and plays narration clips. A
 * zero treasure count hides that treasure and blanks its text, while a nonzero crown count swaps
 * in the clearCrown sprite. toMenu works only after trigerAniEnded has been called; it then sets
 * player flag 5, saves all GameData state and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class scene8_Intro_main_scoreBoard_script : MonoBehaviour
{
    [SerializeField] private AudioClip[] linesAudClip;
    [SerializeField] private GameObject[] treasureArray;
    [SerializeField] private GameObject[] crownArray;
    [SerializeField] private GameObject[] treasureTextArray;
    [SerializeField] private GameObject[] crownTextArray;
    [SerializeField] private Sprite clearCrown;

    private bool aniEnded;
    private AudioSource lineAudSor;
    // Start is called before the first frame update
    void Start()
    {
        this.lineAudSor = this.gameObject.GetComponent<AudioSource>();
        // The volume is read only once here, so a later volume change does not reach this board's
        // narration.
        this.lineAudSor.volume = GameData.soundEffectAudVal_num/100f;

        // Only row 0 (unit 1) is read, and indices 0–3 match the four slots in each array.
        for(int i=0;i<4;i++)
        {
            if(GameData.treasure_num_array[0][i] == 0)
            {
                this.treasureTextArray[i].GetComponent<Text>().text = "";
                this.treasureArray[i].SetActive(false);
            }
            else
            {
                this.treasureTextArray[i].GetComponent<Text>().text = GameData.treasure_num_array[0][i].ToString();
            }

            if(GameData.crown_num_array[0][i] == 0)
            {
                this.crownTextArray[i].GetComponent<Text>().text = "";
            }
            else
            {
                this.crownArray[i].GetComponent<Image>().sprite = this.clearCrown;
                this.crownTextArray[i].GetComponent<Text>().text = GameData.crown_num_array[0][i].ToString();
            }
        }
    }
    public void readLines(int linesNum)
    {
        this.lineAudSor.clip = this.linesAudClip[linesNum];
        this.lineAudSor.Play();
    }
    public void trigerAniEnded()
    {
        this.aniEnded = true;
    }
    public void toMenu()
    {
        if(this.aniEnded)
        {
            GameData.showMap_bool = false;
            GameData.playerState_bool_array[5] = true;
            dataSave_script.saveAllData();
            SceneManager.LoadScene("chinAbt_02_menu");
        }
    }
    public void quitGame()
    {
        Application.Quit(); 
    }
}
