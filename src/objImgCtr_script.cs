/*
 * Handles clicks on answer objects in stage 4 (multiple choice) and stage 5 (pairing). Each click
 * looks up that stage's manager on the scene_manager object and reports a right or wrong answer to
 * it. Clicks do nothing while GameData.setUpBox_bool is set by the setup box. showImg is the
 * shared sprite changer: it scales one entry of targetImg_obj_array and picks its sprite either
 * through abImgCtr_script or from one of three stage sprite sets. delayDestory removes the object
 * after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class objImgCtr_script : MonoBehaviour
{
    public bool triggered_bool;
    public int assignAnswer_num;
    public int btnType_btn;

    public GameObject[] targetImg_obj_array;

    [SerializeField] private Sprite[] S4spr_array;
    [SerializeField] private Sprite[] S5spr_array;
    [SerializeField] private Sprite[] S6spr_array;

    //  btn type:0 = chooseAnswer, 1 = curosrBtn, 2 = matchAnswer
    public void OnMouseDown()
    {
        if(!GameData.setUpBox_bool)
        {
            if(GameData.stageNum == 4)
            {
                scene4_formal_main_multyChoice_script target_script =  GameObject.Find("scene_manager").GetComponent<scene4_formal_main_multyChoice_script>();
                // triggered_bool lets each stage 4 object answer only once, and this method never
                // clears it.
                if(!this.triggered_bool&&!target_script.gameOver_bool)
                {
                    this.triggered_bool = true;
                    // The clicked option's reading clip plays whether the answer is right or
                    // wrong.
                    soundManager_script.soundManagerScript.playReading(this.assignAnswer_num);
                    // The answer is right when this object's answer index equals the manager's
                    // current answer. Entry 1 then shows stage 4 sprite 4 at scale 0.9, or sprite
                    // 3 when the answer is wrong.
                    if(target_script.answerSerial_num ==this.assignAnswer_num)
                    {//accept
                        this.showImg(4,1,4,0.9f);
                        
                        target_script.right();
                    }
                    else
                    {//refuse
                        this.showImg(4,1,3,0.9f);
                        target_script.wrong();
                    }
                }
            }
            else if(GameData.stageNum == 5)
            {
                scene5_formal_main_pair_script target_script =  GameObject.Find("scene_manager").GetComponent<scene5_formal_main_pair_script>();
                if(!this.triggered_bool&&!target_script.over_bool)
                {
                    // Type 2 objects are targets that check the coin currently held
                    // (selectedAnswer_num). Type 0 objects do nothing in stage 5. Targets never
                    // set triggered_bool here, so a target can be clicked again.
                    if(this.btnType_btn == 2)
                    {
                        //select answer
                        if(target_script.selected_bool)
                        {
                            // A match shows stage 5 sprites 8 and 9 on entries 1 and 3 and plays
                            // the reading. A mismatch only calls wrongAnswer.
                            if(target_script.selectedAnswer_num ==this.assignAnswer_num)
                            {
                                soundManager_script.soundManagerScript.playReading(this.assignAnswer_num);
                                this.showImg(5,1,8,1f);
                                this.showImg(5,3,9,1f);
                                target_script.rightAnswer();
                            }
                            else
                            {
                                target_script.wrongAnswer();
                            }
                        }
                    }
                    else if(this.btnType_btn == 1)
                    {
                        // Type 1 objects are coins: clicking one copies its answer index onto the
                        // cursor coin (group 1 sprite at scale 0.27) and hides this object. If a
                        // coin is already held, the manager's unselectAnswer runs first, and then
                        // the new selection replaces the old one.
                        if(!target_script.selected_bool)
                        {
                            this.triggered_bool = true;
                            target_script.selected_bool=true;
                            target_script.selectedAnswer_num = this.assignAnswer_num;
                            target_script.cursorCoin_obj.GetComponent<objImgCtr_script>().showImg(1,2,this.assignAnswer_num,0.27f);
                            this.gameObject.SetActive(false);
                        }
                        else
                        {
                            target_script.unselectAnswer();
                            this.triggered_bool = true;
                            target_script.selected_bool=true;
                            target_script.selectedAnswer_num = this.assignAnswer_num;
                            target_script.cursorCoin_obj.GetComponent<objImgCtr_script>().showImg(1,2,this.assignAnswer_num,0.27f);
                            this.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Groups 1–3 set targetNum on the entry's abImgCtr_script and call showOnlyAbt, showOnlyImg or
    /// showAbtImg in that order. Groups 4–6 take index targetSpr_num from the S4, S5 or S6 set. The
    /// scale is applied to all three axes first, even when no group matches.
    /// </summary>
    public void showImg(int targetImgGrp_num,int targetImgObj_num,int targetSpr_num,float targetScalNum)
    {
        this.targetImg_obj_array[targetImgObj_num].transform.localScale = new Vector3(targetScalNum,targetScalNum,targetScalNum);
        if(targetImgGrp_num == 1)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().targetNum=targetSpr_num;
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().showOnlyAbt();
        }
        else if(targetImgGrp_num == 2)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().targetNum=targetSpr_num;
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().showOnlyImg();
        }
        else if(targetImgGrp_num == 3)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().targetNum=targetSpr_num;
            this.targetImg_obj_array[targetImgObj_num].GetComponent<abImgCtr_script>().showAbtImg();
        }
        else if(targetImgGrp_num == 4)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<SpriteRenderer>().sprite = this.S4spr_array[targetSpr_num];
        }
        else if(targetImgGrp_num == 5)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<SpriteRenderer>().sprite = this.S5spr_array[targetSpr_num];
        }
        else if(targetImgGrp_num == 6)
        {
            this.targetImg_obj_array[targetImgObj_num].GetComponent<SpriteRenderer>().sprite = this.S6spr_array[targetSpr_num];
        }
    }

    /// <summary>
    /// Invoke finds destroyGameObj by its name as a string, so renaming that method breaks the
    /// delayed call without any compile error.
    /// </summary>
    public void delayDestory(float timer_flo)
    {
        Invoke("destroyGameObj",timer_flo);
    }
    void destroyGameObj()
    {
        Destroy(this.gameObject);
    }
}
