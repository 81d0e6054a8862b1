/*
 * Handles the setup box's buttons. Opening the box sets GameData.setUpBox_bool, which stage click
 * handlers check so they ignore input. Every exit except quitGame clears that flag, and closing
 * the box also saves all data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class setUp_script : MonoBehaviour
{
    [SerializeField] private string targetScene;
    public void gameStop()
    {
        GameData.setUpBox_bool = true;
    }
    public void question()
    {
        GameData.setUpBox_bool = false;
        SceneManager.LoadScene(this.targetScene);
    }
    public void toIdMenu()
    {
        GameData.setUpBox_bool = false;
        SceneManager.LoadScene("chinAbt_01_logIn");
    }
    public void quitGame()
    {
        Application.Quit();
    }
    public void quitSetUp()
    {
        GameData.setUpBox_bool = false;
        dataSave_script.saveAllData();
        this.gameObject.SetActive(false);
    }
}
