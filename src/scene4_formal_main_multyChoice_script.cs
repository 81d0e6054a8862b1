/*
 * Runs the multiple-choice stage. Questions are the two-digit codes in GameData.abtCode, asked in
 * shuffled order, and each shows twelve chips with random codes, exactly five of which carry the
 * answer. right and wrong score each pick; five right picks complete the diamond. nextQuestion
 * then builds the next question or, after the last one, commits treasure and crowns to GameData
 * and saves. In challenge mode FixedUpdate moves a meteor over a time limit and ends the question
 * when it passes its bound, while gameOver_bool and setUpBox_bool pause both the timer and input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scene4_formal_main_multyChoice_script : MonoBehaviour
{
    /// <summary>
    /// 1-based index into answerRandom_num_array; it passes the item count once the last question
    /// is done.
    /// </summary>
    private int question_num = 1;

    public int answerSerial_num;
    private int diamondChipAcquire_num;
    private int fullDimond_num;
    private int timeLimit_num;
    private int abtCount_num;
    /// <summary>
    /// Shuffled item indexes: question n uses abtCode item answerRandom_num_array[n-1].
    /// </summary>
    private int[] answerRandom_num_array;
    private float dltTimer_flo;
    /// <summary>
    /// The meteor's local x starts at meteor_x_min, and the question is lost once it passes
    /// meteor_x_max.
    /// </summary>
    private float meteor_x_max = 48.0f;
    private float meteor_x_min = 2.7f;

    //遊戲結束判斷
    public bool gameOver_bool;

    //是否為挑戰難度判定
    public bool timeLimit_bool;

    private GameObject abtImg_obj;
    [SerializeField]
    private GameObject nextBtn_obj;
    [SerializeField]
    private GameObject diamond_obj;
    [SerializeField]
    private GameObject score_txt;
    [SerializeField]
    private GameObject scoreBox_img;
    [SerializeField]
    private GameObject finalScoreBox_img;
    [SerializeField]
    private GameObject meteor_obj;
    [SerializeField]
    private GameObject menu_obj;
    [SerializeField]
    private GameObject setUpBtn_obj;
    [SerializeField]
    private GameObject hold_obj;

    private GameObject[] diamondChip_obj_array;
    // Start is called before the first frame update
    void Start()
    {
        soundManager_script.soundManagerScript.setVol();

        fullDimond_num = 0;
        abtCount_num = GameData.abtCode.Length / 2;

        if (GameData.challengeDifficulty_bool)
        {
            // Six seconds per item, so five items allow 30 seconds per question.
            timeLimit_num = abtCount_num * 6;
            soundManager_script.soundManagerScript.holdLines();
            hold_obj.SetActive(true);
            // Challenge mode returns here with the hold screen shown, and the stage stays unbuilt
            // until setUpStage is called.
            return;
        }
        setUpStage();
    }

    /// <summary>
    /// Builds the first question, then starts the meteor timer in challenge mode.
    /// </summary>
    public void setUpStage()
    {
        soundManager_script.soundManagerScript.stopAll();
        soundManager_script.soundManagerScript.setBgm(1);

        setUpBtn_obj.SetActive(true);
        hold_obj.SetActive(false);

        //分數顯示
        score_txt.GetComponent<Text>().text = GameData.treasure_num_array[GameData.unitNum - 1][0].ToString();

        //亂數生成各題解答
        answerRandom_num_array = new int[abtCount_num];
        // A full permutation of 0 to count-1, for example [2, 0, 1] for three items, so each item
        // is asked once.
        nonRepeatRandomSpawn(0, abtCount_num - 1, abtCount_num, answerRandom_num_array);

        //轉換解答題目
        answerSerial_num = int.Parse(GameData.abtCode.Substring(answerRandom_num_array[question_num - 1] * 2, 2));
        //生成物件
        SpawnStageObj();
        // SpawnStageObj must run first, because SpawnAncer fills the chips it creates.
        SpawnAncer();

        // Until flag 3 is saved, the setup button and menu stay hidden.
        if (!GameData.playerState_bool_array[3])
        {
            setUpBtn_obj.SetActive(false);
            menu_obj.SetActive(false);
        }
        if (GameData.challengeDifficulty_bool)
        {
            timeLimit_bool = true;
        }
    }

    /// <summary>
    /// Time.deltaTime read inside FixedUpdate returns the fixed step, so dltTimer_flo adds up
    /// elapsed seconds while the timer runs.
    /// </summary>
    void FixedUpdate()
    {
        if (!gameOver_bool && timeLimit_bool && !GameData.setUpBox_bool)
        {
            if (meteor_obj.transform.localPosition.x <= meteor_x_max)
            {
                dltTimer_flo += Time.deltaTime;
                // Linear travel over timeLimit_num seconds: with a limit of 30 and 15 seconds
                // elapsed, x = 2.7 + 45.3 * 0.5 = 25.35.
                meteor_obj.transform.localPosition = new Vector3((meteor_x_min + (meteor_x_max - meteor_x_min) * dltTimer_flo / (timeLimit_num)), 46.3f, 0);
            }
            else
            {
                // Time has run out: the question ends without a full diamond, and only the next
                // button continues.
                meteor_obj.GetComponent<Animator>().Play("meteor_explode");

                gameOver_bool = true;
                nextBtn_obj.SetActive(true);
            }
        }
    }
    public void btnDown(int btnNum)
    {
        if (!GameData.setUpBox_bool)
        {
            if (btnNum == 1)
            {
                soundManager_script.soundManagerScript.stopAll();
                nextQuestion();
            }
            else if (btnNum == 2)
            {
                // Until flag 4 is set, leaving records flag 3 and goes through the menu intro;
                // afterwards the menu opens with its map shown.
                if (!GameData.playerState_bool_array[4])
                {
                    GameData.playerState_bool_array[3] = true;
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
    }
    //物件生成
    private void SpawnStageObj()
    {
        // Creates new objects under this transform; nextQuestion reuses them instead of calling
        // this again.
        abtImg_obj = Instantiate(Resources.Load<GameObject>("abtImg_res"), transform);
        abtImg_obj.transform.localPosition = new Vector3(-50, 14.5f, 0);

        abImgCtr_script tmp_abCtr = abtImg_obj.GetComponent<abImgCtr_script>();
        tmp_abCtr.targetNum = answerSerial_num;
        tmp_abCtr.showOnlyImg();

        diamondChip_obj_array = new GameObject[12];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // The chip in row i, column j goes to slot j + i*4, with 22 units between columns
                // and 23 between rows; row 1, column 2 is slot 6 at (49.6, -4.6).
                GameObject tmp_diamondChip_obj = Instantiate(Resources.Load<GameObject>("obj_res"), transform);
                //碰撞體積
                tmp_diamondChip_obj.GetComponent<BoxCollider2D>().size = new Vector2(22, 22);
                //座標
                tmp_diamondChip_obj.transform.localPosition = new Vector3(5.6f + 22 * j, 18.4f - 23 * i, 0);
                //放入對應表
                diamondChip_obj_array[j + i * 4] = tmp_diamondChip_obj;
            }
        }
    }
    //產生題目
    private void SpawnAncer()
    {
        //初始化量值
        diamondChipAcquire_num = 0;

        //出題區
        int[] tmp_random_num_array = new int[12];
        // Twelve distinct codes from 0 to 36, one for each chip.
        nonRepeatRandomSpawn(0, 36, 12, tmp_random_num_array);
        //特判區
        int tmp_answerQuantity_num = 5;
        int[] tmp_answerPlace_num_array = new int[tmp_answerQuantity_num];
        // Five distinct slots from 0 to 11 that will carry the answer.
        nonRepeatRandomSpawn(0, 11, 5, tmp_answerPlace_num_array);

        // The codes are distinct, so at most one slot can already hold the answer. If it does and
        // lies outside the five chosen slots, only four slots are overwritten: with answer 7 drawn
        // at slot 3 and slots {1,4,8,10,11} chosen, slots 1, 4, 8 and 10 plus slot 3 give five. So
        // exactly five chips always carry the answer.
        for (int i = 0; i < 12; i++)
        {
            //如果有正解進來
            if (tmp_random_num_array[i] == answerSerial_num)
            {
                tmp_answerQuantity_num = 4;
                for (int j = 0; j < 5; j++)
                {
                    //如果被抽到了位置有出現在此
                    if (tmp_answerPlace_num_array[j] == i)
                    {
                        tmp_answerQuantity_num = 5;
                    }
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                objImgCtr_script tmp_imgCtr = diamondChip_obj_array[j + i * 4].GetComponent<objImgCtr_script>();

                //題目目錄
                tmp_imgCtr.triggered_bool = false;
                tmp_imgCtr.assignAnswer_num = tmp_random_num_array[j + i * 4];

                //物件出現
                tmp_imgCtr.showImg(4, 0, 1, 0.9f);
                tmp_imgCtr.showImg(4, 1, 2, 0.9f);
                // The chip's code is drawn in image slot 2, which the next line tints red.
                tmp_imgCtr.showImg(1, 2, tmp_random_num_array[j + i * 4], 0.38f);
                tmp_imgCtr.targetImg_obj_array[2].GetComponent<SpriteRenderer>().color = new Color(1.0f, 0, 0, 1.0f);
                tmp_imgCtr.showImg(4, 3, 0, 0.9f);
            }
        }
        // Only the first tmp_answerQuantity_num chosen slots are overwritten, both the answer
        // value and its image.
        for(int i = 0;i < tmp_answerQuantity_num; i++)
        {
            objImgCtr_script tmp_imgCtr = diamondChip_obj_array[tmp_answerPlace_num_array[i]].GetComponent<objImgCtr_script>();
            tmp_imgCtr.assignAnswer_num = answerSerial_num;
            tmp_imgCtr.showImg(1, 2, answerSerial_num, 0.38f);
        }
    }
    /// <summary>
    /// Each right pick adds a chip; the fifth completes the diamond, ends the question and counts
    /// one full diamond.
    /// </summary>
    public void right()
    {
        diamondChipAcquire_num++;

        //角色顯示
        diamond_obj.GetComponent<Animator>().SetInteger("acquireChip", diamondChipAcquire_num);

        //圖片顯示
        if (diamondChipAcquire_num == 5)
        {
            fullDimond_num++;
            abtImg_obj.GetComponent<abImgCtr_script>().showAbtImg();
            gameOver_bool = true;
            soundManager_script.soundManagerScript.playSoundEffect(4);
            //開啟下一題按鈕
            nextBtn_obj.SetActive(true);
        }
        else
        {
            soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);
        }


        //超過第三個數字或加起來超過999就補上 
        if (fullDimond_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
        {
            // The displayed total is stored treasure plus this run's diamonds, capped at 999, so a
            // stored 997 plus 3 shows "999"; column stageNum - 4 maps stage 4 to column 0.
            score_txt.GetComponent<Text>().text = "999";
        }
        else
        {
            score_txt.GetComponent<Text>().text = (fullDimond_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4]).ToString();
        }
    }
    public void wrong()
    {
        soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);
        // In challenge mode one wrong pick loses the question; in practice mode it only plays the
        // sound.
        if (GameData.challengeDifficulty_bool)
        {
            //遊戲結束
            gameOver_bool = true;
            //開啟下一題按鈕
            nextBtn_obj.SetActive(true);
        }
    }

    //下一題
    public void nextQuestion()
    {
        // Calls are ignored while the setup box is open.
        if (!GameData.setUpBox_bool)
        {
            soundManager_script.soundManagerScript.stopAll();
            question_num++;
            //如果題目數量已經完成
            if (question_num > GameData.abtCode.Length / 2)
            {
                //結算畫面顯示
                finalScoreBox_img.SetActive(true);
                //結算畫面演出
                finalScoreBox_img.GetComponent<Animator>().Play("finalScoreBox_practice");
                //加上總和分數
                if (fullDimond_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
                {
                    // A sum above 999 is stored as 999; otherwise the run's diamonds are added.
                    GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] = 999;
                }
                else
                {
                    GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] += fullDimond_num;
                }
                //如果是挑戰題目
                if (GameData.challengeDifficulty_bool)
                {
                    // The later Play call replaces the earlier one, so a challenge run ends on the
                    // fail animation unless every question earned a full diamond.
                    finalScoreBox_img.GetComponent<Animator>().Play("finalScoreBox_fail");
                    if (fullDimond_num == GameData.abtCode.Length / 2)
                    {
                        finalScoreBox_img.GetComponent<Animator>().Play("finalScoreBox_success");
                        // Crowns stop at 99, and each of the first three crowns also sets
                        // playMapAni_bool.
                        if (GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] < 99)
                        {
                            //設定取得皇冠
                            GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] += 1;
                            //在總地圖首次獲得皇冠可啟動轉換預見
                            if (GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] <= 3)
                            {
                                GameData.playMapAni_bool = true;
                            }
                        }
                    }
                }
                dataSave_script.saveAllData();
                scoreBox_img.transform.localPosition = new Vector3(-110, -65, 0);
                nextBtn_obj.SetActive(false);
            }
            else
            {
                //重置隕石
                meteor_obj.GetComponent<Animator>().Play("meteor_moving");
                // The meteor and timer go back to the start, so each question gets the full time
                // limit.
                meteor_obj.transform.localPosition = new Vector3((meteor_x_min), 46.3f, 0);
                dltTimer_flo = 0;

                nextBtn_obj.SetActive(false);
                answerSerial_num = int.Parse(GameData.abtCode.Substring(answerRandom_num_array[question_num - 1] * 2, 2));
                gameOver_bool = false;
                diamondChipAcquire_num = 0;
                diamond_obj.GetComponent<Animator>().SetInteger("acquireChip", 0);
                diamond_obj.GetComponent<Animator>().Play("diamond_chipNone");

                //生產新的顯示和題目
                abImgCtr_script tmp_abCtr = abtImg_obj.GetComponent<abImgCtr_script>();
                tmp_abCtr.targetNum = answerSerial_num;
                tmp_abCtr.showOnlyImg();
                // Reuses the twelve chips, giving them new codes and images.
                SpawnAncer();
            }
        }
    }

    //不重複亂數
    private void nonRepeatRandomSpawn(int min_num, int max_num, int tackOut_num, int[] output_int_array)
    {
        //排序陣列
        int[] tmp_order_int_array = new int[max_num - min_num + 1];
        // Draws tackOut_num distinct values from min_num to max_num. The unpicked values sit at
        // the front of tmp_order_int_array; one is picked by index and the rest shift left over
        // it. With 0 to 4 and index 1 picked, [0,1,2,3,4] becomes [0,2,3,4,4], and the next draw
        // uses indexes 0 to 3. tackOut_num must not exceed max_num - min_num + 1, and
        // output_int_array must hold tackOut_num values.
        int[] tmp_tackOut_int_array = new int[max_num - min_num + 1];

        for (int i = 0; i < (max_num - min_num + 1); i++)
        {
            tmp_order_int_array[i] = i + min_num;
        }
        //開始抽籤
        for (int j = 0; j < tackOut_num; j++)
        {
            // Random.Range with int arguments excludes its upper bound, so only unpicked entries
            // at the front can be chosen.
            int tmp_tackOut_num = Random.Range(0, (max_num - min_num + 1) - j);
            tmp_tackOut_int_array[j] = tmp_order_int_array[tmp_tackOut_num];

            for (int k = tmp_tackOut_num; k < (max_num - min_num); k++)
            {
                tmp_order_int_array[k] = tmp_order_int_array[k + 1];
            }
        }

        //輸出結果
        for (int i = 0; i < tackOut_num; i++)
        {
            output_int_array[i] = tmp_tackOut_int_array[i];
        }
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
