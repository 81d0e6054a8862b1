using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Log-in page: the number typed in studentNum_obj picks the save file that is read back. A student
/// who has not finished the guided tour (flag 4) goes on with it; others open the map menu.
/// </summary>
public class scene1_formal_main_logIn_script : MonoBehaviour
{
    [SerializeField] private GameObject studentNum_obj;

    public void logIn()
    {
        string studentNum_str = this.studentNum_obj.GetComponent<InputField>().text;
        // An empty number stays on this page, and nothing is read or written.
        if(studentNum_str == "")
        {
            return;
        }
        GameData.studentNum = studentNum_str;
        dataSave_script.loadAllData();
        GameData.unitNum = 1;
        if(!GameData.playerState_bool_array[4])
        {
            SceneManager.LoadScene("chinAbt_02_menu_intro");
        }
        else
        {
            GameData.showMap_bool = false;
            SceneManager.LoadScene("chinAbt_02_menu");
        }
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
