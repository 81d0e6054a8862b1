/*
 * Runs a timed matching game: coins in a row carry, in order, the two-character codes of
 * GameData.abtCode, and a grid of glasses carries the same codes shuffled. Start either shows the
 * hold panel (challenge mode) or calls setUpStage at once; setUpStage builds the objects once
 * through sponStageObj, which then fills the first round with sponAnswer. The answer methods share
 * the round counter trigerCoin_num and the session counter acquireCoin_num, and FixedUpdate ends a
 * challenge round when time runs out. Each btnDown(1) starts another round, and the third one
 * stores the coins, capped at 999, and saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scene5_formal_main_pair_script : MonoBehaviour
{
    /// <summary>
    /// While true, FixedUpdate makes cursorCoin_obj follow the mouse; rightAnswer, wrongAnswer and
    /// unselectAnswer clear it.
    /// </summary>
    public bool selected_bool;
    /// <summary>
    /// Marks the round as finished, which stops the timer; sponAnswer clears it for the next round.
    /// </summary>
    public bool over_bool;
    /// <summary>
    /// The code held on the cursor, compared with each coin's assignAnswer_num by the answer
    /// methods.
    /// </summary>
    public int selectedAnswer_num;
    public GameObject cursorCoin_obj;
    [SerializeField] private GameObject nextBtn_obj;
    [SerializeField] private GameObject scoreBox_obj;
    [SerializeField] private GameObject timerArrow_obj;
    [SerializeField] private GameObject scoreText_obj;
    [SerializeField] private GameObject finalScoreBox_obj;



    [SerializeField] private GameObject hold_obj;

    [SerializeField] private GameObject setUp_btn;
    private float dltTimer_flo;
    private float scale_flo;
    /// <summary>
    /// The timer arrow moves from the min x to the max x over timeLimit seconds.
    /// </summary>
    private float timeArrowMax_x_flo = 13.2f;
    private float timeArrowMin_x_flo = -13.4f;
    private int playThrough_num;
    /// <summary>
    /// Coins resolved in the current round, which is reset by sponAnswer; acquireCoin_num counts
    /// correct matches over the whole session and is never reset here.
    /// </summary>
    private int trigerCoin_num;
    private int timeLimit;
    private int colorState_num;
    private int acquireCoin_num;
    private int abtCount_num;
    private GameObject[] glasses_obj_array;
    private GameObject[] coin_obj_array;
    private bool timeLimit_bool;
    void Start()
    {
        // Ratio to a 1920-pixel-wide reference screen: a 960-wide screen gives 0.5, which
        // FixedUpdate uses to scale mouse positions.
        scale_flo = Screen.width / 1920.0f;
        print(scale_flo);
        soundManager_script.soundManagerScript.setVol();
        // Each code takes two characters, so a 12-character abtCode gives 6 coins and 6 glasses.
        abtCount_num = GameData.abtCode.Length/2;
        // The stored treasure is indexed by unitNum-1 and stageNum-4, so unitNum must be at least
        // 1 and stageNum at least 4.
        scoreText_obj.GetComponent<Text>().text = GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4].ToString();
        if (GameData.challengeDifficulty_bool)
        {
            // Six seconds per code: 6 codes give 36 seconds. The timer is only armed in challenge
            // mode, so timeLimit stays 0 in the other mode and is never divided by.
            timeLimit = abtCount_num * 6;
            soundManager_script.soundManagerScript.holdLines();
            // In this branch the stage is not built until setUpStage is called.
            hold_obj.SetActive(true);
        }
        else{
            setUpStage();
        }
    }
    public void setUpStage(){
        setUp_btn.SetActive(true);
        soundManager_script.soundManagerScript.stopAll();
        soundManager_script.soundManagerScript.setBgm(1);
        if (GameData.challengeDifficulty_bool)
        {
            timeLimit_bool = true;
        }
        sponStageObj();
    }
    private void FixedUpdate()
    {
        // The timer advances only while the round is running, the timer is armed and the setup box
        // is closed, so opening the box pauses it.
        if (!(over_bool || !timeLimit_bool || GameData.setUpBox_bool)){
            if(timerArrow_obj.transform.localPosition.x <= timeArrowMax_x_flo){
                dltTimer_flo += Time.deltaTime;
                // Linear move: with a 36-second limit at 18 seconds, x = -13.4 + 26.6 * 0.5 =
                // -0.1.
                timerArrow_obj.transform.localPosition = new Vector3(timeArrowMin_x_flo + (timeArrowMax_x_flo - timeArrowMin_x_flo)* dltTimer_flo /timeLimit, -6.2f, 0.0f);
                // The cast truncates dltTimer_flo before the integer division, so colorState_num
                // steps from 0 to 5 at whole seconds: with 36 seconds, 7s gives 35/36 = 0 and 8s
                // gives 40/36 = 1.
                if((int)dltTimer_flo*5/timeLimit > colorState_num){
                    colorState_num += 1;
                    changeSolutionColor();
                }
            }else{
                // The last move can push the arrow past the max, so time-out is detected on the
                // following tick.
                over_bool = true;
                nextBtn_obj.SetActive(true);
            }
        }
        if(selected_bool){
            // Maps pixels to local units: on 1920x1080 the centre (960,540) gives (0,0); on a
            // 960-wide screen the right edge gives (96-48)/0.5 = 96, the same as on 1920.
            cursorCoin_obj.transform.localPosition = new Vector3(Input.mousePosition.x/10 - Screen.width/20, Input.mousePosition.y/10 - Screen.height/20) / scale_flo;
        }
    }
    /// <summary>
    /// Button 1 moves to the next round or ends the session, and button 2 goes back to the menu;
    /// both are ignored while the setup box is open.
    /// </summary>
    public void btnDown(int btnNum){
        if (!GameData.setUpBox_bool)
        {
            if (btnNum == 1)
            {
                soundManager_script.soundManagerScript.stopAll();
                playThrough_num += 1;
                nextBtn_obj.SetActive(false);
                // The first round is built by sponStageObj, so the third press comes after three
                // rounds.
                if (playThrough_num == 3)
                {
                    finalScoreBox_obj.SetActive(true);
                    
                    // Caps the stored count at 999: a stored 995 plus 6 gives 999.
                    if ((acquireCoin_num + GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4]) > 999)
                    {
                        GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4] = 999;
                    }else{
                        GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4] += acquireCoin_num;
                    }
                    // Later Play calls replace earlier ones: practice mode keeps the practice
                    // clip, and challenge mode ends on fail unless every match succeeded.
                    finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_practice");
                    if(GameData.challengeDifficulty_bool){
                        finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_fail");
                        // Success needs a correct match for every code in all three rounds, so 6
                        // codes require 18.
                        if (acquireCoin_num == GameData.abtCode.Length/2 * 3){
                            finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_success");
                            // Crowns are capped at 99, and the map animation flag is set only for
                            // the first three.
                            if (GameData.crown_num_array[GameData.unitNum-1][GameData.stageNum-4] < 99){
                                GameData.crown_num_array[GameData.unitNum-1][GameData.stageNum-4] += 1;
                                if(GameData.crown_num_array[GameData.unitNum-1][GameData.stageNum-4] <= 3){
                                    GameData.playMapAni_bool = true;
                                }
                            }
                        }
                    }
                    dataSave_script.saveAllData();
                    scoreBox_obj.transform.localPosition = new Vector3(-95.0f, -70.0f, 0.0f);
                }else{
                    sponAnswer();
                }
            }
            else if(btnNum == 2){
                GameData.showMap_bool = true;
                SceneManager.LoadScene("chinAbt_02_menu");
            }
        }
    }
    private void sponStageObj()
    {
        // Runs once per setUpStage; later rounds reuse these objects and only change what they
        // show.
        glasses_obj_array = new GameObject[abtCount_num];
        coin_obj_array = new GameObject[abtCount_num];
        for (int i = 0; i < abtCount_num; i++)
        {
            GameObject mk_obj = Instantiate<GameObject>(Resources.Load<GameObject>("obj_res"), transform);
            // The first half goes in the top row and the rest in the bottom row, with integer
            // spacing. With 6 codes, 105/2 = 52 gives x -56, -4 and 48 in each row. At least 4
            // codes are needed so that neither divisor is zero.
            if(i < abtCount_num/2){
                mk_obj.transform.localPosition = new Vector3(-56 + i * (105/(abtCount_num/2 - 1 )), 26.0f, 0.0f);
            }else{
                mk_obj.transform.localPosition = new Vector3(-56 + (i-abtCount_num/2) * (105/(abtCount_num-abtCount_num/2 - 1)), -12.0f, 0.0f);
            }
            mk_obj.GetComponent<BoxCollider2D>().size = new Vector2(34f , 33f); 
            // The shared prefab is given role 2 for glasses and 1 for coins, and each gets its own
            // collider size.
            mk_obj.GetComponent<objImgCtr_script>().btnType_btn = 2;
            glasses_obj_array[i] = mk_obj;

            GameObject coin_obj = Instantiate<GameObject>(Resources.Load<GameObject>("obj_res"), transform);
            coin_obj.GetComponent<BoxCollider2D>().size = new Vector2(15.5f , 15.5f);
            // Coins span 150 units from -79: 6 codes give a step of 30, so x runs -79, -49 … 71.
            coin_obj.transform.localPosition = new Vector3(-79 + i * (150/(abtCount_num-1 )), -43.0f, 0.0f);
            coin_obj.GetComponent<objImgCtr_script>().btnType_btn = 1;
            coin_obj_array[i] = coin_obj;
        }
        cursorCoin_obj = Instantiate<GameObject>(Resources.Load<GameObject>("obj_res"), transform);
        // The cursor coin waits at this parking spot, and the answer methods return it here. With
        // its collider off, it does not take mouse or trigger hits itself.
        cursorCoin_obj.transform.localPosition = new Vector3(-100.0f, -85.0f, -1f);
        cursorCoin_obj.GetComponent<BoxCollider2D>().enabled = false;
        objImgCtr_script mk_crt = cursorCoin_obj.GetComponent<objImgCtr_script>();
        mk_crt.showImg(5,0,1,1f);
        mk_crt.targetImg_obj_array[0].GetComponent<SpriteRenderer>().sortingOrder = 5;
        mk_crt.showImg(5,1,0,1f);
        mk_crt.targetImg_obj_array[2].GetComponent<SpriteRenderer>().color = new Color(1, 0f, 0f, 1);
        mk_crt.targetImg_obj_array[2].GetComponent<SpriteRenderer>().sortingOrder = 6;
        mk_crt.showImg(5,3,0,1f);

        sponAnswer();
    }
    private void sponAnswer(){
        colorState_num = 0;
        trigerCoin_num = 0;
        dltTimer_flo = 0.0f;
        over_bool = false;
        int[] spawnSeed_int_array = new int[abtCount_num];
        // Fills spawnSeed_int_array with a permutation of 0..n-1, which decides which code each
        // glass shows.
        nonRepeatRandomSpawn(0, abtCount_num-1, abtCount_num, spawnSeed_int_array);
        for (int i = 0; i < abtCount_num; i++)
        {
            objImgCtr_script mk_ctr = glasses_obj_array[i].GetComponent<objImgCtr_script>();
            mk_ctr.triggered_bool = false;
            // Glass i shows the code at the shuffled index: abtCode "010203" with the permutation
            // [2,0,1] gives glass 0 Substring(4,2) = "03", which is 3. Non-digit codes make
            // int.Parse throw.
            int mk_num = int.Parse(GameData.abtCode.Substring(spawnSeed_int_array[i]*2,2));
            mk_ctr.assignAnswer_num = mk_num;
            mk_ctr.showImg(5,0,5,1f);
            mk_ctr.showImg(5,1,6,1f);
            // This starting colour equals changeSolutionColor's colour at state 0.
            mk_ctr.targetImg_obj_array[1].GetComponent<SpriteRenderer>().color = new Color(0.22f, 0.28f, 0.61f);
            mk_ctr.showImg(2,2,mk_num,0.45f);
            mk_ctr.showImg(5,3,7,1f);
            objImgCtr_script coin_crt = coin_obj_array[i].GetComponent<objImgCtr_script>();
            coin_crt.triggered_bool = false;
            // Coins keep abtCode order, so each round only the glasses are reshuffled.
            int coin_num = int.Parse(GameData.abtCode.Substring(i*2, 2));
            coin_crt.assignAnswer_num = coin_num;
            coin_crt.showImg(5,0,1,1f);
            coin_crt.showImg(5,1,0,1f);
            coin_crt.showImg(1,2,coin_num,0.27f);
            coin_crt.targetImg_obj_array[2].GetComponent<SpriteRenderer>().color = new Color(1, 0f, 0f, 1);
            coin_crt.showImg(5,3,0,1f);
        }
        timerArrow_obj.transform.localPosition = new Vector3(timeArrowMin_x_flo, -6.2f, 0.0f);
    }
    public void rightAnswer(){
        acquireCoin_num += 1;
        trigerCoin_num += 1;
        selected_bool = false;
        Cursor.visible = true;
        cursorCoin_obj.transform.localPosition = new Vector3(-100.0f, -85.0f, -1f);
        soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);
        // Shows the stored count plus this session's coins, capped at 999 like the final save.
        if ((acquireCoin_num + GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4]) > 999)
        {
            scoreText_obj.GetComponent<Text>().text = "999";
        }else{
            scoreText_obj.GetComponent<Text>().text = (acquireCoin_num + GameData.treasure_num_array[GameData.unitNum-1][GameData.stageNum-4]).ToString();
        }
        for (int i = 0; i < abtCount_num; i++){
            GameObject coin_obj = coin_obj_array[i];
            objImgCtr_script spot_ctr = coin_obj.GetComponent<objImgCtr_script>();
            // Shows every coin again and marks each coin whose code matches the held one.
            coin_obj.SetActive(true);
            if(spot_ctr.assignAnswer_num == selectedAnswer_num){
                spot_ctr.showImg(5,0,3,1f);
            }
        }
        // The round ends once every coin has been resolved.
        if (trigerCoin_num == abtCount_num)
        {
            over_bool = true;
            nextBtn_obj.SetActive(true);
        }
    }
    /// <summary>
    /// In challenge mode a wrong drop uses up the matching coin and counts it as resolved, so a
    /// round can end without full marks; in practice mode the coin is freed to try again.
    /// </summary>
    public void wrongAnswer(){
        soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);
        selected_bool = false;
        Cursor.visible = true;
        cursorCoin_obj.transform.localPosition = new Vector3(-100.0f, -85.0f, -1f);
        for (int i = 0; i < abtCount_num; i++){
            GameObject coin_obj = coin_obj_array[i];
            objImgCtr_script spot_ctr = coin_obj.GetComponent<objImgCtr_script>();
            if(spot_ctr.assignAnswer_num == selectedAnswer_num){
                coin_obj.SetActive(true);
                if (GameData.challengeDifficulty_bool)
                {
                    spot_ctr.triggered_bool = true;
                    spot_ctr.showImg(5,0,4,1f);
                    spot_ctr.showImg(5,3,0,1f);
                    trigerCoin_num += 1;
                    if (trigerCoin_num == abtCount_num)
                    {
                        over_bool = true;
                        nextBtn_obj.SetActive(true);
                    }
                }
                else
                {
                    spot_ctr.triggered_bool = false;
                    spot_ctr.showImg(5,3,0,1f);
                }
            }
        }
    }
    public void unselectAnswer(){
        // Does nothing unless a coin is held; otherwise it returns the cursor and frees the
        // matching coin.
        if (selected_bool)
        {
            Cursor.visible = true;
            cursorCoin_obj.transform.localPosition = new Vector3(-100.0f, -85.0f, -1f);
            soundManager_script.soundManagerScript.playSoundEffect((int)SE.anwsSecet);
            selected_bool = false;
            for (int i = 0; i < abtCount_num; i++){
                GameObject coin_obj = coin_obj_array[i];
                objImgCtr_script spot_ctr = coin_obj.GetComponent<objImgCtr_script>();
                if(spot_ctr.assignAnswer_num == selectedAnswer_num){
                    coin_obj.SetActive(true);
                    spot_ctr.triggered_bool = false;
                }
            }
        }
    }
    private void changeSolutionColor(){
        for (int i = 0; i < abtCount_num; i++){
            // per falls from 1 to 0 as colorState_num goes from 0 to 5: state 2 gives per 0.6 and
            // the colour (0.416, 0.26, 0.462); state 5 gives (0.71, 0.23, 0.24).
            float per = (5 - colorState_num)/5.0f;
            objImgCtr_script mk_crt = glasses_obj_array[i].GetComponent<objImgCtr_script>();
            mk_crt.targetImg_obj_array[1].GetComponent<SpriteRenderer>().color = new Color(0.71f -0.49f*per, 0.23f +0.05f*per, 0.24f+0.37f*per);
        }
    }
    /// <summary>
    /// Draws tackOut_num distinct values from [min_num, max_num] by removing each pick from a
    /// candidate list. With 0..2, picking index 1 gives 1 and leaves [0,2]; index 1 then gives 2
    /// and index 0 gives 0, so the output is [1,2,0]. tackOut_num must not exceed the range size,
    /// and output_int_array must hold it.
    /// </summary>
    private void nonRepeatRandomSpawn(int min_num, int max_num, int tackOut_num, int[] output_int_array)
    {
        int[] order_int_array = new int[max_num-min_num+1];
        int[] spawmChoice_int_array = new int[max_num-min_num+1];
        for (int i = 0; i < max_num-min_num + 1; i++)
        {
            order_int_array[i] = i + min_num;
        }
        
        for (int i = 0; i < tackOut_num; i++)
        {
            // The exclusive upper bound shrinks by one on each draw, so only the unused front of
            // the list is ever picked.
            int randonNum = UnityEngine.Random.Range(0, max_num - min_num +1 -i );
            spawmChoice_int_array[i] = order_int_array[randonNum];
            // Shifts the remaining entries left over the pick; the duplicated tail lies beyond the
            // shrinking bound.
            for (int o = randonNum; o < max_num - min_num ; o++)
            {
                order_int_array[o] = order_int_array[o+1];
            }
        }
        for (int i = 0; i < tackOut_num; i++)
        {
            output_int_array[i] = spawmChoice_int_array[i];
        }
    }
    public void quitGame()
    {
        Application.Quit();
    }
}
