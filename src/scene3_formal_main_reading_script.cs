/*
 * Steps through the unit's items one at a time. GameData.abtCode holds two-digit codes, read_num
 * picks the current one, and changeAbt shows its image and plays its reading. The previous and
 * next buttons are shown or hidden so that read_num stays between 1 and max_num. Button 4 records
 * progress and returns to the menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class scene3_formal_main_reading_script : MonoBehaviour
{
    [SerializeField]
    private GameObject abtImg_obj;
    [SerializeField]
    private GameObject abtOnly_obj;
    [SerializeField]
    private GameObject nextBtn_obj;
    [SerializeField]
    private GameObject preBtn_obj;
    [SerializeField]
    private GameObject pointer_obj;
    [SerializeField]
    private GameObject setUpBtn_obj;
    [SerializeField]
    private AudioClip lines;


    /// <summary>
    /// 1-based position in abtCode: item n occupies characters (n-1)*2 and (n-1)*2+1.
    /// </summary>
    private int read_num = 1;
    private int max_num;
    private int preCode_num;
    private int abtSerial_num;
    private int nextCode_num;


    // Start is called before the first frame update
    void Start()
    {
        soundManager_script.soundManagerScript.setVol();
        soundManager_script.soundManagerScript.setBgm(0);
        // Each item takes two characters, so an abtCode of "030712" gives three items.
        max_num = GameData.abtCode.Length / 2;
        //條件式檢查
        if (!GameData.playerState_bool_array[1])
        {
            setUpBtn_obj.SetActive(false);
            preBtn_obj.SetActive(true);

            read_num = 2;

            // With read_num 2 this reads characters 2 and 3; for "030712" that is "07", parsed to
            // 7.
            abtSerial_num = int.Parse(GameData.abtCode.Substring((read_num - 1) * 2, 2));

            abtImg_obj.GetComponent<abImgCtr_script>().targetNum = abtSerial_num;
            abtImg_obj.GetComponent<abImgCtr_script>().showAbtImg();

            abtOnly_obj.GetComponent<abImgCtr_script>().targetNum = abtSerial_num;
            abtOnly_obj.GetComponent<abImgCtr_script>().showOnlyAbt();

            AudioSource tmp_sor = gameObject.GetComponent<AudioSource>();

            tmp_sor.volume = GameData.soundEffectAudVal_num / 100f;

            tmp_sor.clip = lines;
            tmp_sor.Play();
        }
        else
        {
            changeAbt();
        }
    }
    /// <summary>
    /// Parses the current code, passes it to both image controllers, then plays that item's reading
    /// and sound effect 8; a pair that is not numeric makes int.Parse throw.
    /// </summary>
    private void changeAbt()
    {
        //數字轉換
        abtSerial_num = int.Parse(GameData.abtCode.Substring((read_num - 1) * 2, 2));
        //圖片或撥放處理
        abtImg_obj.GetComponent<abImgCtr_script>().targetNum = abtSerial_num;
        abtImg_obj.GetComponent<abImgCtr_script>().showAbtImg();
        abtOnly_obj.GetComponent<abImgCtr_script>().targetNum = abtSerial_num;
        abtOnly_obj.GetComponent<abImgCtr_script>().showOnlyAbt();

        soundManager_script.soundManagerScript.playReading(abtSerial_num);
        soundManager_script.soundManagerScript.playSoundEffect(8);
    }


    public void readbtns(int btnNum)
    {
        if (btnNum == 1)
        {
            // The previous button is hidden at item 1, which keeps read_num from reaching 0 and
            // Substring from going out of range.
            read_num--;
            changeAbt();
            nextBtn_obj.SetActive(true);

            if (read_num == 1)
            {
                preBtn_obj.SetActive(false);
            }
        }
        else if (btnNum == 2)
        {
            read_num++;
            changeAbt();
            preBtn_obj.SetActive(true);
            // On the last item the pointer appears and the next button is hidden, so read_num
            // cannot pass max_num.
            if (read_num == max_num)
            {
                pointer_obj.SetActive(true);
                nextBtn_obj.SetActive(false);
            }
        }
        else if (btnNum == 3)
        {
            soundManager_script.soundManagerScript.playReading(abtSerial_num);
        }
        else if (btnNum == 4)
        {
            // Until flag 2 is set, leaving records flag 1 and goes through the menu intro; once it
            // is set, the menu opens with its map shown.
            if (!GameData.playerState_bool_array[2])
            {
                GameData.playerState_bool_array[1] = true;
                dataSave_script.saveAllData();

                SceneManager.LoadScene("chinAbt_02_menu_intro");
            }
            else
            {
                GameData.showMap_bool = true;
                SceneManager.LoadScene("chinAbt_02_menu");
            }
        }
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
