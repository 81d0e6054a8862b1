using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Drives the slate puzzle: each question needs four answer slots filled with the right sections of
/// the right character before the chest opens.
/// </summary>
public class scene7_formal_main_puzzle_script : MonoBehaviour
{
    [SerializeField] private GameObject treasureChest_obj;
    [SerializeField] private GameObject nextBtn_obj;                        // reference for btn_02 and text for btn_02
    [SerializeField] private GameObject keyHole_obj;
    [SerializeField] private GameObject scoreTxt_obj;
    [SerializeField] private GameObject scoreBox_obj;
    [SerializeField] private GameObject finalScoreBox_obj;

    [SerializeField] private GameObject hold_obj;

    [SerializeField] private Sprite chestClose_img;
    [SerializeField] private Sprite chestOpen_img;

    [SerializeField] private Sprite normalKeyHole_img;
    [SerializeField] private Sprite brokenKeyHole_img;

    [SerializeField] private Sprite slate_img;

    //the bool value for the status of slate selection
    public bool slateSelected_bool;

	//the bool value for success condition
	public bool clearStage_bool;
    public bool getCrown_bool;

    //the value for the serial number of slate user currently selected
    public int selectedSlate_num;

    //the value for the pearl section in user currently selected slate
    public int selectedSlateSection_num;

    //the value for the abt value in user currently selected slate
    public int selectedSlateAbt_num;

    // the array storing the number of answer after the random
    private int[] ancerRandom_num_array;

    // the answer of the question
    private int rightAnswer_num;

    // the reward counter
    private int pearlAquire_num = 0;
    private int abtCount_num;

    // the index of current question
    private int questionNum = 1;

    // the optionslates objects
    private GameObject[] optionSlate_obj_array;

    // the answer slates objects
    private GameObject[] answerSlate_obj_array;

    private GameObject hintImg_obj;

    /// <summary>
    /// Step between answer slot centres; it must match the slate sprite size.
    /// </summary>
    private float optionSlateSpacing_flo = 16.9f;

    private void Start()
    {
        soundManager_script.soundManagerScript.setVol();                                //adjust the volumn to initial setup
        
        scoreTxt_obj.GetComponent<Text>().text = GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4].ToString(); //change the score of scoreboard to the saved value

        abtCount_num = GameData.abtCode.Length / 2;                                 // declare the length of abtCode

        ancerRandom_num_array = new int[abtCount_num];                              // array for store the serial number of answer after the random

        nonRepeatRandomSpawn(0, abtCount_num - 1, abtCount_num, ancerRandom_num_array);       // apply the random function to the array
        
		// In challenge mode setup waits for the hold screen to call setUpStage.
		if (GameData.challengeDifficulty_bool)
		{
			hold_obj.SetActive(true);

			soundManager_script.soundManagerScript.holdLines();
		}
		else
		{
			setUpStage();                                                               // setup the puzzle to start the game
		}
    }

    // setup the position of the slates and the image of hint
    public void  setUpStage()
    {
        keyHole_obj.GetComponent<BoxCollider2D>().enabled = true;

		soundManager_script.soundManagerScript.stopAll();
		soundManager_script.soundManagerScript.setBgm(1);

		spondSlate();
        spondAnswer();
    }

    private void spondSlate()
    {
        hintImg_obj = Instantiate(Resources.Load<GameObject>("abtImg_res"), this.transform);              // initiate the hint image object
        hintImg_obj.GetComponent<SpriteRenderer>().sortingLayerName = "obj";							// change the sorting layer of hint img to obj
        hintImg_obj.GetComponent<SpriteRenderer>().sortingOrder = 2;									// change the sorting order of hint img to 2
        hintImg_obj.transform.localPosition = new Vector3(-0.5f, -23f, 0f);								// adjust the position of hint img
        hintImg_obj.transform.localScale = new Vector3(0.67f, 0.67f, 1f);								// adjust the scale of hint img

        answerSlate_obj_array = new GameObject[4];

        for (int i = 0; i < 4; i++)
        {
            GameObject tempSlate = Instantiate(Resources.Load<GameObject>("slate_res"), this.transform);

            // Four answer slots in a 2x2 grid: index 0 is top-left and 3 is bottom-right.
            tempSlate.transform.localPosition = new Vector3(-17.3f + optionSlateSpacing_flo * (i % 2), -6.2f - optionSlateSpacing_flo * (i / 2), 0f);

            tempSlate.transform.localScale = new Vector3(0.66f, 0.66f, 1f);

            tempSlate.GetComponent<scene7_formal_slate_puzzle_script>().chast_bool = true;

            answerSlate_obj_array[i] = tempSlate;
        }

        optionSlate_obj_array = new GameObject[8];

        for (int i = 0; i < optionSlate_obj_array.Length; i++)
        {
            GameObject tempSlate = Instantiate(Resources.Load<GameObject>("slate_res"), this.transform);

            tempSlate.transform.localScale = new Vector3(0.66f, 0.66f, 1f);

            scene7_formal_slate_puzzle_script tempcontroller = tempSlate.GetComponent<scene7_formal_slate_puzzle_script>();

            // Option slates know their index so returnOptionSlate can find them in
            // optionSlate_obj_array.
            tempcontroller.scrial_num = i;

            tempcontroller.bg_obj.GetComponent<SpriteRenderer>().sprite = slate_img;        // modify the image of answer board to same as option board

            tempcontroller.chast_bool = false;

            tempcontroller.Xpos_flo = 47 + 20 * (i % 2);                                    // if the value of slate img change, the value of spacing also need to change
            tempcontroller.Ypos_flo = 35f - 20 * (i / 2);                                   // if the value of slate img  change, the value of spacing also need to change
            
            optionSlate_obj_array[i] = tempSlate;
        }
    }

    /// <summary>
    /// Resets the slots for the current question and deals eight option slates: four sections of
    /// the right answer and four of a decoy.
    /// </summary>
    private void spondAnswer()
    {
        clearStage_bool = false;

        rightAnswer_num = int.Parse(GameData.abtCode.Substring(ancerRandom_num_array[questionNum - 1] * 2, 2));     // get the correct answer by using the random value

        hintImg_obj.GetComponent<abImgCtr_script>().targetNum = rightAnswer_num;                                    // change the target of hint img to the image of the correct answer
        hintImg_obj.GetComponent<abImgCtr_script>().showOnlyImg();													// change the style of hint img to img only


        for (int i = 0; i < 4; i++)																			// for the for loop
        {
            scene7_formal_slate_puzzle_script answerslateController = answerSlate_obj_array[i].GetComponent<scene7_formal_slate_puzzle_script>();

            answerslateController.haveAnswer_bool = false;

            answerslateController.bg_obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);                  // hide the picture
            answerslateController.slateTxt_obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);			// hide the text

            answerslateController.bg_obj.GetComponent<SpriteRenderer>().sortingOrder = 3;                                   // change the sorting order of answer slate
            answerslateController.slateTxt_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;                             // change the sorting order of answer slate
        }

        int[] tempRandom_num_array = new int[8];						// array for store the serial number of option slate after the random
        // Index 0 holds the right answer's abtCode index and index 1 holds the decoy.
        int[] tempAnotherAnser_num_array = new int[2];					// array for store the serial number of answer after the random, only 2 answer used, the holder scheme

        nonRepeatRandomSpawn(0, 7, 8, tempRandom_num_array);												// apply the random function to the array, 0~7, 8 for serial number of option slate
        nonRepeatRandomSpawn(0, abtCount_num - 1, 2, tempAnotherAnser_num_array);                           // apply the random function to the array, 0~abtCount,, 2 for serial number of answer, rate aquire

        // Two distinct indexes are drawn. If slot 1 is not the answer, slot 0 is forced to it; if
        // slot 1 already is the answer, slot 0 is a different index. Either way the two slots hold
        // different characters, and one of them is the answer.
        if (tempAnotherAnser_num_array[1] != ancerRandom_num_array[questionNum - 1])						// if the default of targeted array memeber  v.s. value of answer serial
        {
			tempAnotherAnser_num_array[0] = ancerRandom_num_array[questionNum - 1];							// then move the value node from default node to 0
		}

        for (int i = 0; i < optionSlate_obj_array.Length; i++)												// for the for loop
        {
            optionSlate_obj_array[i].SetActive(true);														// active the not yet be attached or the returned option slates

            scene7_formal_slate_puzzle_script tempController = optionSlate_obj_array[i].GetComponent<scene7_formal_slate_puzzle_script>();

            tempController.defaultPosition();																// resume the position of the option slates

            // Shuffled values 0 to 3 become sections 0 to 3 of slot 0's character, and 4 to 7
            // become sections 0 to 3 of slot 1's character, so each character gets all four
            // sections.
            if (tempRandom_num_array[i] < 4)                                                                // according to the serial number of option slate, give the abt num, from index 0.~1.(False) or 2.~3.(True)
            {
                tempController.changeTxt(tempRandom_num_array[i], int.Parse(GameData.abtCode.Substring(tempAnotherAnser_num_array[0] * 2, 2)));           // give the abt number to the option slates
            }
            else
            {
                tempController.changeTxt(tempRandom_num_array[i] - 4, int.Parse(GameData.abtCode.Substring(tempAnotherAnser_num_array[1] * 2, 2)));       // give the abt number to the option slates
            }
        }
    }

    public void btnDown(int btn_num)
    {
        if (btn_num == 1)																				// if key btn is pressed     
        {
            if (slateSelected_bool)                                                                     // if the option slate is selected
            {
                returnOptionSlate(false, selectedSlate_num);											// false: not destory the  option slate, return selected slate and set it back to the array
                slateSelected_bool = false;
			}

            // A held slate goes back first, and is no longer held, so it is not left following the
            // mouse during the check nor taken by the next slot clicked.
            clearStage_bool = true;                                                                     // preset the condition of clear is true, if anyone of answer is fail, clear stage will be set to false

			for (int i = 0; i < 4; i++)																	// for loop, according to the option slate i in the targeted arrary, check whether the answer is correct
			{
                scene7_formal_slate_puzzle_script answerslateController = answerSlate_obj_array[i].GetComponent<scene7_formal_slate_puzzle_script>();					// get the script of the answer slate

				// Slot i is correct only when it holds section i of the right answer.
				if (!answerslateController.haveAnswer_bool || answerslateController.enterSection_num != i || answerslateController.enterAbt_num != rightAnswer_num)	// if the answer slate does not have correct answer
				{
					clearStage_bool = false;                                                                // set the condition of clear stage to false

					soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);                              // play the wrong sound

					// Challenge mode allows no retry: it reads the answer, breaks the keyhole and
					// offers only Next. Sound and reading can repeat once for every wrong slot.
					if (GameData.challengeDifficulty_bool)
					{
                        soundManager_script.soundManagerScript.playReading(rightAnswer_num);                // read the right answer

						keyHole_obj.GetComponent<SpriteRenderer>().sprite = brokenKeyHole_img;
						keyHole_obj.GetComponent<BoxCollider2D>().enabled = false;

						nextBtn_obj.SetActive(true);
					}
					else
					{
						// In practice mode each wrong slate goes back to the options and its slot
						// is emptied for another try.
						if (answerslateController.haveAnswer_bool)
						{
							returnOptionSlate(false, answerslateController.scrial_num);					// return the option slate, set it back to the array
						}

						answerslateController.haveAnswer_bool = false;                                  // set the status of the answer slate

						answerslateController.bg_obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);                  // hide the picture
						answerslateController.slateTxt_obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);			// hide the text
					}

					
				}
			}

			if (clearStage_bool)																			// if the clear stage is true after btn press down
            {
                // One pearl per question that is cleared.
                pearlAquire_num++;

                keyHole_obj.SetActive(false);

                if(pearlAquire_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
                {
                    scoreTxt_obj.GetComponent<Text>().text = "999";        // change the score of scoreboard
                }
                else
                {
                    scoreTxt_obj.GetComponent<Text>().text = (pearlAquire_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4]).ToString();        // change the score of scoreboard
                }
                

				soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);

                soundManager_script.soundManagerScript.playReading(rightAnswer_num);

				nextBtn_obj.SetActive(true);

                treasureChest_obj.GetComponent<SpriteRenderer>().sprite = chestOpen_img;
            }

		}
        else if (btn_num == 2)                                                              // if next btn is pressed     
        {
            soundManager_script.soundManagerScript.stopAll();

			// On the last question Next ends the stage instead of dealing a new one.
			if (questionNum == GameData.abtCode.Length / 2)									// when the last question is answered
			{
				finalScoreBox_obj.SetActive(true);
                nextBtn_obj.SetActive(false);

                scoreBox_obj.transform.localPosition = new Vector3(-100, -65, 0f);              // change the position of score board

                finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_practice");      // show score board for practice

                if (pearlAquire_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
                {
                    GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] = 999;
                }
                else
                {
                    GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] += pearlAquire_num;
                }

                if (GameData.challengeDifficulty_bool)
                {
                    finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_fail");						// if challenge mode is enable, show the fail challenge mode

                    // A crown needs every question cleared on the first check, because in
                    // challenge mode a wrong check leaves only Next.
                    if (pearlAquire_num == GameData.abtCode.Length / 2)											// it all the answer is correct
                    {
                        getCrown_bool = true;

                        finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_success");				// show score box of challenge mode success

                        if (GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] < 99)			// if the total value of crown not greater than 99
                        {
                            GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4]++;			// increase the value of crown by 1
                        }
                    }
                }

                dataSave_script.saveAllData();
            }
			else																			// user click the next
			{
                keyHole_obj.GetComponent<SpriteRenderer>().sprite = normalKeyHole_img;

                treasureChest_obj.GetComponent<SpriteRenderer>().sprite = chestClose_img;

                questionNum++;																// +1 for the status of index of question

                keyHole_obj.SetActive(true);
                keyHole_obj.GetComponent<BoxCollider2D>().enabled = true;

                nextBtn_obj.SetActive(false);												// disable the next button

				spondAnswer();																// respond the berd and answer
			}
		}
        else if(btn_num == 3)																// the replay button pressed
        {
            // Column 3 is the crown count read for the score board. After this stage's crown
            // brings it to 3, every unit is checked to set the all-crowns flag. Five units are
            // assumed.
            if(getCrown_bool && GameData.crown_num_array[GameData.unitNum - 1][3] == 3)
            {
                GameData.scoreStageAni_bool = true;                                         // true the animate show map

                bool tempAchieveAllCrown_bool = true;

                for(int i = 0; i < 5; i++)
                {
                    if(GameData.crown_num_array[i][3] < 3)
                    {
                        tempAchieveAllCrown_bool = false;
                        break;
                    }
                }

                GameData.playerState_bool_array[9] = tempAchieveAllCrown_bool;

                dataSave_script.saveAllData();

                SceneManager.LoadScene("chinAbt_08_scoreBoard");
            }
            else
            {
                GameData.showMap_bool = true;                                                 // true the animate show map

                SceneManager.LoadScene("chinAbt_02_menu");
            }
        }
    }

    // return the specific option slate back by enalbe the collider and set it back to the option array
    // false: still be active, not be hide
    public void returnOptionSlate(bool hideTarget_bool, int targetSerial_num)							
    {
        optionSlate_obj_array[targetSerial_num].SetActive(true); // active the destory targeted option slate

        optionSlate_obj_array[targetSerial_num].GetComponent<BoxCollider2D>().enabled = true;       // active of the targeted option slate

        scene7_formal_slate_puzzle_script tempController = optionSlate_obj_array[targetSerial_num].GetComponent<scene7_formal_slate_puzzle_script>();    // set the status of the selected slate control to not follow mouse anymore

        tempController.follow_bool = false;

        tempController.defaultPosition();															// resume the position of the returned option slate

        tempController.bg_obj.GetComponent<SpriteRenderer>().sortingOrder = 3;						// resume the sortingorder of the slate after bean creped out of the slate
        tempController.slateTxt_obj.GetComponent<SpriteRenderer>().sortingOrder = 4;                // resume the sortingorder of the slate after bean creped out of the slate

        if (hideTarget_bool)																		// if the option slate want to be hide
        {
            optionSlate_obj_array[targetSerial_num].SetActive(false);       // active the destory targeted option slate
        }
    }

    /// <summary>
    /// Same draw-without-repeats as the catch-ball stage; tackOut_num must not exceed max_num -
    /// min_num + 1.
    /// </summary>
    private void nonRepeatRandomSpawn(int min_num, int max_num, int tackOut_num, int[] output_int_array)                // any random function
    {
        // the array that storre the value
        int[] tempRandom_num_array = new int[max_num - min_num + 1];

        // the copy of temp array above
        int[] tempRandomTackOut_num_array = new int[max_num - min_num + 1];

        // get value of from min to max, store into the temp array
        for (int i = 0; i < (max_num - min_num + 1); i++)
        {
            tempRandom_num_array[i] = i + min_num;
        }

        // apply the anti-repeat function
        for (int i = 0; i < tackOut_num; i++)
        {
            int tempTackOut_num = UnityEngine.Random.Range(0, max_num - min_num + 1 - i);

            tempRandomTackOut_num_array[i] = tempRandom_num_array[tempTackOut_num];

            for (int j = tempTackOut_num; j < max_num - min_num; j++)
            {
                tempRandom_num_array[j] = tempRandom_num_array[j + 1];
            }
        }

        // assign the value
        for (int i = 0; i < tackOut_num; i++)
        {
            output_int_array[i] = tempRandomTackOut_num_array[i];
        }
    }

    public void quitGame()
    {
        Application.Quit();
    }

}
