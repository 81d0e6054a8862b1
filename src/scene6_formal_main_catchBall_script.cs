using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Drives the catch-ball stage: one star per entry of abtCode, five right catches fill a star, and
/// treasures and crowns are written back to GameData at the end.
/// </summary>
public class scene6_formal_main_catchBall_script : MonoBehaviour
{
    [SerializeField] private GameObject scrollImg_obj;
    [SerializeField] private GameObject scroll_obj;
    [SerializeField] private GameObject scoreTxt_obj;
    [SerializeField] private GameObject finalScoreBox_obj;
    [SerializeField] private GameObject scoreBox_obj;
    [SerializeField] private GameObject startBtn_obj;

    [SerializeField] private GameObject hold_obj;

    public bool falling_bool;

    /// <summary>
    /// Holds a shuffled order of question indexes, so each abtCode entry is asked exactly once.
    /// </summary>
    private int[] ancerRandom_num_array;

    private int spawnRightAnswer_num;

    private int fallSpeed_num = 30;
    private int fallTimer_num;

    private int question_num = 1;
    private int catched_num;
    private int fullStar_num;
    private int abtCount_num;
    private int answerSerial_num;

    private float targetX_flo;
    private float targetY_flo;
    
    private GameObject targetAncer_obj;
    private GameObject catched_obj;

    private List<GameObject> fallBall_obj_array;
    private List<GameObject> star_array;

    private void Start()
    {
        soundManager_script.soundManagerScript.setVol();                                //adjust the volumn to initial setup

        scoreTxt_obj.GetComponent<Text>().text = GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4].ToString(); //change the score of scoreboard to the saved value

        // abtCode packs two-digit serial numbers back to back, so "0312" gives two questions,
        // serials 3 and 12.
        abtCount_num = GameData.abtCode.Length / 2;                                 // declare the length of abtCode
        ancerRandom_num_array = new int[abtCount_num];                              // array for store the serial number of answer after the random

        // Shuffles 0..abtCount_num-1 into ancerRandom_num_array; with an empty abtCode the array
        // is empty and the Parse below throws.
        nonRepeatRandomSpawn(0, abtCount_num - 1, abtCount_num, ancerRandom_num_array);       // apply the random function to the array
        // The shuffled index times 2 is the character offset of that question's two-digit serial
        // in abtCode.
        answerSerial_num = int.Parse(GameData.abtCode.Substring(ancerRandom_num_array[question_num - 1] * 2, 2)); // use the serial number of answer to get the the serial number to  abtCode

        scrollImg_obj.GetComponent<abImgCtr_script>().targetNum = answerSerial_num;                               // change the target img of scroll to the answer of first qustion
        scrollImg_obj.GetComponent<abImgCtr_script>().showOnlyImg();								// change the style to only image for the target img of scroll

        fallBall_obj_array = new List<GameObject>();                                // array for container of falling ball
        // Range with int arguments excludes the upper bound, so this gives 2 or 3 balls until a
        // right-answer ball.
        spawnRightAnswer_num = UnityEngine.Random.Range(2, 4);                      // create the countdown of spawn ball with right answer, randam: 2 or 3

		if (GameData.challengeDifficulty_bool)
		{
			soundManager_script.soundManagerScript.holdLines();

            // Challenge mode halves the ticks between drops, so balls fall twice as fast.
            fallSpeed_num = 15;

            hold_obj.SetActive(true);
			startBtn_obj.SetActive(false);
            scroll_obj.SetActive(false);
		}

		// Must follow the challenge override, otherwise the first drop would use the slower
		// interval.
		fallTimer_num = fallSpeed_num;                                              // the timer to fall

        spondStar();                                                                // intiate the star at scoreboard
    }

    public void startStage()
    {
        soundManager_script.soundManagerScript.stopAll();
        soundManager_script.soundManagerScript.setBgm(1);

        hold_obj.SetActive(false);
		startBtn_obj.SetActive(false);
        scroll_obj.SetActive(true);
    }

    /// <summary>
    /// Spawns one ball per call and guarantees a right-answer ball every 2 or 3 spawns.
    /// </summary>
    public void sponFallBall()
    {
        spawnRightAnswer_num--;                                                                                                 // change the countdown of spawn ball with right answer, when this value is equal to 0, spawn the ball with right answer
        GameObject tempFallBall = Instantiate(Resources.Load<GameObject>("obj_res"), this.transform);                           // creat a new falling ball and put it in the scene
        tempFallBall.AddComponent<Rigidbody2D>();                                                                               // add rigibody component to affect the ball with gravity
        // Zero gravity keeps physics from moving the ball; FixedUpdate steps it down by hand
        // instead.
        tempFallBall.GetComponent<Rigidbody2D>().gravityScale = 0;                                                              // the gravity of the ball is set to 0 while it is a normal falling ball
        tempFallBall.GetComponent<BoxCollider2D>().size = new Vector2(21f, 21f);                                                // the size of box collider of the ball is modified
        tempFallBall.GetComponent<BoxCollider2D>().isTrigger = true;                                                            // make the box collider of the ball become a trigger

        fallBall_obj_array.Add(tempFallBall);

        // x is one of six columns from -49 to 76 in steps of 25.
        tempFallBall.transform.localPosition = new Vector3(-49 + 25 * UnityEngine.Random.Range(0, 6), 69, 0f);                  // change the postion of the falling ball, rangdomize the x-axis

        objImgCtr_script tempImgCtr = tempFallBall.GetComponent<objImgCtr_script>();

        tempImgCtr.showImg(6, 0, 1, 1);		// change the color of outer ball to red
        tempImgCtr.showImg(6, 1, 0, 1);		// active the inner ball

        tempImgCtr.targetImg_obj_array[2].GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);        // change the color of answer ball to red

        tempImgCtr.showImg(6, 3, 2, 1);		// change the texture of star to waiting

        if (spawnRightAnswer_num == 0)																									// if the countdown of spawn ball with right answer is equal to 0
        {
            spawnRightAnswer_num = UnityEngine.Random.Range(2, 4);																		// set back the countdown of spawn ball with right answe
            tempImgCtr.assignAnswer_num = answerSerial_num;																				// give the answer serial number to the answer ball
            tempImgCtr.showImg(1, 2, answerSerial_num, 0.4f);																			// print out the image and txt of the answer with same color
        }
        else																															// else
        {
            // Serials 0 to 36; a random pick can equal the answer, so extra right balls may
            // appear.
            int tempRandomSerial_num = UnityEngine.Random.Range(0, 37);																	// randomlize the color of answer ball and the serial number of answer
            tempImgCtr.assignAnswer_num = tempRandomSerial_num;																			// set the value of serial number of the different answer
            tempImgCtr.showImg(1, 2, tempRandomSerial_num, 0.4f);																		// print out the image and txt of the answer with different color
        }
    }

    public void changeScrollImg()
    {
        scrollImg_obj.GetComponent<abImgCtr_script>().targetNum = answerSerial_num;                                // change the target img of scroll to the answer of target qustion
        scrollImg_obj.GetComponent<abImgCtr_script>().showOnlyImg();											   // change the style to only image for the target img of scroll
    }

    private void FixedUpdate()
    {
        if (falling_bool && !GameData.setUpBox_bool)								// if the balls are falling and the setup box is not shown
        {
            // Counts FixedUpdate ticks; with the default 30 the balls step down after 31 ticks,
            // since the check is strictly below zero.
            fallTimer_num--;                                                        // timer down

            if (fallTimer_num < 0)													// if the timer is time is up
            {
                soundManager_script.soundManagerScript.playFromMain(7);				// play the sound effect of drop ball

                fallTimer_num = fallSpeed_num;                                      // set back the value of timer

                for (int i = 0; i < fallBall_obj_array.Count; i++)					// the for loop
                {
                    GameObject tempFallBall = fallBall_obj_array[i];				// get the falling ball

                    // Caught balls are skipped so they stay where the catch placed them.
                    if (!tempFallBall.GetComponent<objImgCtr_script>().triggered_bool)									// if the falling ball is not triggered by the colider of answer box or be stop by other object
                    {
                        tempFallBall.transform.localPosition = new Vector3(tempFallBall.transform.localPosition.x, tempFallBall.transform.localPosition.y - 15, 0f);      // then make the falling ball drop by 15 unit
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when a ball reaches the answer box; the ball leaves the falling list before any
    /// outcome so it is never moved or cleared again.
    /// </summary>
    public void ancerCollide(GameObject targetObj)
    {
        catched_obj = targetObj;															// get the instance of the falling ball which trigger the answer box
        fallBall_obj_array.Remove(targetObj);												// remove the fallball instance from the fallball object array

        objImgCtr_script tempctr = targetObj.GetComponent<objImgCtr_script>();				// get the script of falling ball

        if (tempctr.assignAnswer_num == answerSerial_num)                                   // if the answer is right
        {
            tempctr.showImg(6, 3, 4, 1);													// change the texture of star to right answer

            catched_num++;																	// increase the reward count
            tempctr.triggered_bool = true;                                                  // make the fallball trigger by the answer box, will not drop anymore

			soundManager_script.soundManagerScript.playSoundEffect((int)SE.star);						// play the correct sound

			// Negative gravity now makes physics lift the ball upward toward the star board until
			// it is destroyed.
			catched_obj.GetComponent<Rigidbody2D>().gravityScale = -3;						// make the fallball affected by the gravity of scene, decrease the value of gravity, so the ball will fly to star board as flying butterfly
			tempctr.delayDestory(1);														// call the delaydestory function, destory the ball after 1 secconds

            // The Animator parameter takes the running catch count 1 to 5 for the current
            // question's star.
            star_array[question_num - 1].GetComponent<Animator>().SetInteger("starSpikeNum", catched_num);		// play the corresponding animation of pearl according to the value of gained reward

            if (catched_num == 5)															// if all the reward be collected
            {
                soundManager_script.soundManagerScript.playSoundEffect(4);					// play the sound of chest open

                fullStar_num++;																// increase the value of star reward

                // The score shown is capped at 999 here, but the stored total is only updated when
                // the stage ends.
                if(fullStar_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
                {
                    scoreTxt_obj.GetComponent<Text>().text = "999";							// change the total reward collected
                }
                else
                {
                    scoreTxt_obj.GetComponent<Text>().text = (fullStar_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4]).ToString();							// change the total reward collected
                }

				// Moves on only after a full star; the last question falls through to the stage
				// end.
				if(question_num < GameData.abtCode.Length / 2)								// if the there is next question
				{
					catched_num = 0;

					question_num++;

                    answerSerial_num = int.Parse(GameData.abtCode.Substring(ancerRandom_num_array[question_num - 1] * 2, 2));							// the abtCode value of answer of next question

					// Stops falling and removes uncaught balls; spawning resumes through the
					// scroll animation events.
					clearFallBall();															// clear the falling balls that not triggered by the answer box

					scroll_obj.GetComponent<Animator>().Play("S6Scroll_toChange");				// change the image of scroll img
				}
				else																			// else clear stage
				{
					clearFallBall();                                                            // clear the falling balls that not triggered by the answer box

					finalScoreBox_obj.SetActive(true);
					finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_practice");  // shoe the scorebox of practice mode


                    // Saved treasure is capped at 999, matching the displayed cap.
                    if (fullStar_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
                    {
                        GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] = 999;
                    }
                    else
					{
						GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] += fullStar_num;
					}
                    

                    if (GameData.challengeDifficulty_bool)
					{
						// The fail clip is played first and then replaced by success if every
						// question filled its star.
						finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_fail");						// if challenge mode is enable, show the fail challenge mode

                        if(fullStar_num == GameData.abtCode.Length / 2)												// it all the answer is correct
						{
							finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_success");				// show score box of challenge mode success

                            // Crowns stop at 99; the map unlock animation is flagged only for the
                            // first three crowns.
                            if (GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] < 99)			// if the total value of crown not greater than 99
                            {
                                GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4]++;			// increase the value of crown by 1

                                if (GameData.crown_num_array[GameData.unitNum - 1][GameData.stageNum - 4] <= 3)			// if the total value of crown not greater than 3
                                {
                                    GameData.playMapAni_bool = true;					// true play map unlock animation
                                }
                            }
						}
					}

					dataSave_script.saveAllData();

                    scoreBox_obj.transform.localPosition = new Vector3(-125, -75, 0f); // change the position of score board
                }
            }
        }
        else 																				// else
        {
			// In challenge mode a wrong catch ends the current question and its star stays
			// unfilled.
			if (GameData.challengeDifficulty_bool)
			{
                clearFallBall();

				tempctr.showImg(6, 3, 3, 1);												// change the texture of star to wrong answer

				tempctr.delayDestory(0.5f);													// make the ball destory after 0.5 second

				if (question_num < GameData.abtCode.Length / 2)								// if the there is next question
				{
					catched_num = 0;

					question_num++;

					answerSerial_num = int.Parse(GameData.abtCode.Substring(ancerRandom_num_array[question_num - 1] * 2, 2));								// the abtCode value of answer of next question

					scroll_obj.GetComponent<Animator>().Play("S6Scroll_toChange");				// change the image of scroll img
				}
				else																			// else clear stage
				{
					if (fullStar_num + GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] > 999)
					{
                        GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] = 999;
					}
					else
					{
                        GameData.treasure_num_array[GameData.unitNum - 1][GameData.stageNum - 4] += fullStar_num;
                    }
                    
                    dataSave_script.saveAllData();

                    finalScoreBox_obj.SetActive(true);
					finalScoreBox_obj.GetComponent<Animator>().Play("finalScoreBox_fail");      // show score board for fail

					scoreBox_obj.transform.localPosition = new Vector3(-125, 75, 0f);			// change the position of score board
				}
			}
			else
			{
				tempctr.showImg(6, 3, 3, 1);                                                    // change the texture of star to wrong answer

				tempctr.delayDestory(0.5f);                                                     // make the ball destory after 0.5 second
			}

			soundManager_script.soundManagerScript.playSoundEffect((int)SE.wrong);							// play the wrong sound

		}
    }

    private void clearFallBall()
    {
        falling_bool = false;

        // Iterates backwards because items are removed from the list while looping.
        for (int i = fallBall_obj_array.Count - 1; i >= 0; i--)									// the for loop
        {
            GameObject tempFallBall = fallBall_obj_array[i];								// get the falling ball

            fallBall_obj_array.Remove(tempFallBall);

            // Caught balls are left alive because they destroy themselves after their delay.
            if(!tempFallBall.GetComponent<objImgCtr_script>().triggered_bool)				// if the falling ball is not triggered by the colider of answer box or be stop by other object
            {
                Destroy(tempFallBall);														// then destory the specific falling ball
            }
        }
    }

    private void spondStar()
    {
        star_array = new List<GameObject>();												// initiate the array to store the matrix of image of item

        for (int i = 0; i < GameData.abtCode.Length / 2; i++)
        {
            GameObject tempStar = Instantiate(Resources.Load<GameObject>("star_res"), this.transform);

            // Stars sit in two columns 12 apart, with a new row every two stars, going downward.
            tempStar.transform.localPosition = new Vector3(-83 + 12 * (i % 2), 10 - 12 * (i / 2), 0f);

            star_array.Add(tempStar);
        }
    }

    public void dltAnsBox()
    {
        // Removes only the first tracked ball; the list must not be empty here.
        fallBall_obj_array.RemoveAt(0);
    }

    /// <summary>
    /// Picks tackOut_num distinct values from min_num..max_num by drawing a random index and
    /// shifting the remaining values left. Example: range 0..3 with the first draw at index 1 takes
    /// 1 and leaves 0,2,3. tackOut_num must not exceed the range size, and output_int_array must
    /// hold that many items.
    /// </summary>
    private void nonRepeatRandomSpawn(int min_num, int max_num, int tackOut_num, int[] output_int_array)
    {
        // the array that storre the value
        int[] tempRandom_int_array = new int[max_num - min_num + 1];

        // the copy of temp array above
        int[] tempRandomTackOut_int_array = new int[max_num - min_num + 1];

        // get value of from min to max, store into the temp array
        for (int i = 0; i < (max_num - min_num + 1); i++)
        {
            tempRandom_int_array[i] = i + min_num;
        }

        // apply the anti-repeat function
        for (int i = 0; i < tackOut_num; i++)
        {
            int tempTackOut_num = UnityEngine.Random.Range(0, max_num - min_num + 1 - i);

            tempRandomTackOut_int_array[i] = tempRandom_int_array[tempTackOut_num];

            for (int j = tempTackOut_num; j < max_num - min_num; j++)
            {
                tempRandom_int_array[j] = tempRandom_int_array[j + 1];
            }
        }

        // assign the value
        for (int i = 0; i < tackOut_num; i++)
        {
            output_int_array[i] = tempRandomTackOut_int_array[i];
        }
    }

	public void batckToMenu()
	{
        GameData.showMap_bool = true;                       // true the animate show map

        SceneManager.LoadScene("chinAbt_02_menu");          // return to choice menu
    }

    /// <summary>
    /// Reads the current answer aloud before the start button appears, so the player hears the
    /// target first.
    /// </summary>
    public void scrollIdle()
    {
        soundManager_script.soundManagerScript.playReading(answerSerial_num);           // play the sound effect of specific random value

        startBtn_obj.SetActive(true);
    }

    public void quitGame()
    {
        Application.Quit();
    }
}
