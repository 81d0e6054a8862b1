/*
 * Stores the player's menu choices in static GameData fields and loads scenes by name. Start
 * restores the volume, starts music track 0, shows or hides the map from GameData.showMap_bool,
 * and plays the unlock animation once if another scene asked for it. chooseUnit and
 * chooseDifficulty only store a value and load nothing. enterStage stores the stage, then loads
 * either that stage or its intro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Map menu: picks the unit, the difficulty and the stage. A stage opens on its intro until the
/// flag that the intro saves is set (2 quiz, 6 pairing, 7 catch-ball, 8 puzzle).
/// </summary>
public class scene2_formal_main_menu_script : MonoBehaviour
{
    [SerializeField] private GameObject map_obj;

    void Start()
    {
        soundManager_script.soundManagerScript.setVol();
        soundManager_script.soundManagerScript.setBgm(0);
        // The log-in page sets showMap_bool to false, so a returning player sees the menu with the
        // map closed until showMap is called.
        this.map_obj.SetActive(GameData.showMap_bool);
        // The unlock animation is asked for by a stage's first crowns and plays once.
        if(GameData.playMapAni_bool)
        {
            // The flag is cleared before the animation plays, so the next load of this menu opens
            // the map without it.
            GameData.playMapAni_bool = false;
            this.map_obj.GetComponent<Animator>().Play("map_unlock");
        }
    }
    public void showMap()
    {
        this.map_obj.SetActive(true);
    }
    public void chooseUnit(int unit_num)
    {
        GameData.unitNum = unit_num;
    }
    public void chooseDifficulty(bool challenge_bool)
    {
        GameData.challengeDifficulty_bool = challenge_bool;
    }
    public void enterStage(int stage_num)
    {
        // stageNum is stored even for a number outside 4 to 7, and then no scene loads and the
        // menu stays as it is. For example, enterStage(5) loads the pairing intro while flag 6 is
        // false, and the pairing stage once it is true.
        GameData.stageNum = stage_num;
        if(stage_num == 4)
        {
            if(!GameData.playerState_bool_array[2])
            {
                SceneManager.LoadScene("chinAbt_04_multyChoice_intro");
            }
            else
            {
                SceneManager.LoadScene("chinAbt_04_multyChoice");
            }
        }
        else if(stage_num == 5)
        {
            if(!GameData.playerState_bool_array[6])
            {
                SceneManager.LoadScene("chinAbt_05_pair_intro");
            }
            else
            {
                SceneManager.LoadScene("chinAbt_05_pair");
            }
        }
        else if(stage_num == 6)
        {
            if(!GameData.playerState_bool_array[7])
            {
                SceneManager.LoadScene("chinAbt_06_catchBall_intro");
            }
            else
            {
                SceneManager.LoadScene("chinAbt_06_catchBall");
            }
        }
        else if(stage_num == 7)
        {
            if(!GameData.playerState_bool_array[8])
            {
                SceneManager.LoadScene("chinAbt_07_puzzle_intro");
            }
            else
            {
                SceneManager.LoadScene("chinAbt_07_puzzle");
            }
        }
    }
    public void toReading()
    {
        SceneManager.LoadScene("chinAbt_03_reading");
    }
    public void toScoreBoard()
    {
        SceneManager.LoadScene("chinAbt_08_scoreBoard");
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
