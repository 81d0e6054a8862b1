/*
 * Controls one slate in a drag-and-drop puzzle whose shared state lives in
 * scene7_formal_main_puzzle_script. A slate with chast_bool false is an option: clicking it makes
 * it the held slate, and Update makes it follow the mouse. A slate with chast_bool true is a slot:
 * clicking it while a slate is held copies that slate's serial, section and index and shows its
 * text, and clicking it with nothing held clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene7_formal_slate_puzzle_script : MonoBehaviour
{
    [SerializeField] private Sprite[] abtTxtP1;
    [SerializeField] private Sprite[] abtTxtP2;
    [SerializeField] private Sprite[] abtTxtP3;
    [SerializeField] private Sprite[] abtTxtP4;
    /// <summary>
    /// The ratio to a 1920-pixel reference width is read when the component is constructed, so 960
    /// pixels gives 0.5 and a later resize is not picked up.
    /// </summary>
    private float scale_flo = Screen.width / 1920f;
    public float Xpos_flo;
    public float Ypos_flo;
    public int scrial_num;
    public int enterSection_num;
    public int enterAbt_num;
    public GameObject bg_obj;
    public GameObject slateTxt_obj;
    public bool chast_bool;
    public bool follow_bool;
    public bool haveAnswer_bool;


    void OnMouseDown()
    {
        scene7_formal_main_puzzle_script target_script = GameObject.Find("scene_manager").GetComponent<scene7_formal_main_puzzle_script>();
        if(!GameData.setUpBox_bool && !target_script.clearStage_bool)
        {
            if(!this.chast_bool)
            {
                // Only one option slate is held at a time, so a previously held slate goes back
                // through returnOptionSlate(false, ...) first.
                if(target_script.slateSelected_bool)
                {
                    target_script.returnOptionSlate(false,target_script.selectedSlate_num);
                }
                target_script.slateSelected_bool = true;

                target_script.selectedSlate_num = this.scrial_num;
                target_script.selectedSlateSection_num = this.enterSection_num;
                target_script.selectedSlateAbt_num = this.enterAbt_num;


                this.follow_bool=true;
                // Turning off the collider stops this slate from taking clicks while it follows
                // the pointer. Sorting orders 6 and 7 draw it above the other slates.
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                this.bg_obj.GetComponent<SpriteRenderer>().sortingOrder = 6;
                this.slateTxt_obj.GetComponent<SpriteRenderer>().sortingOrder = 7;
                
            }
            else
            {
                if(this.haveAnswer_bool)//old point who has answer return in option
                {
                    target_script.returnOptionSlate(false,this.scrial_num);
                }
                // To fill the slot, it becomes opaque with red text, takes the held slate's
                // numbers, and passes that serial to returnOptionSlate(true, ...).
                if(target_script.slateSelected_bool)
                {
                    target_script.slateSelected_bool = false;
                    this.bg_obj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
                    this.slateTxt_obj.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
                    this.scrial_num = target_script.selectedSlate_num;
                    this.enterSection_num = target_script.selectedSlateSection_num;
                    this.enterAbt_num = target_script.selectedSlateAbt_num;
                    this.haveAnswer_bool = true;

                    this.changeTxt(this.enterSection_num,this.enterAbt_num);
                    target_script.returnOptionSlate(true,this.scrial_num);
                }
                else
                {
                    // With nothing held, alpha 0 on both sprites hides the slot's contents.
                    this.haveAnswer_bool = false;
                    this.bg_obj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
                    this.slateTxt_obj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
                }
            }
        }
    }
    void Update()
    {
        if(this.follow_bool)
        {
            // Mouse pixels become tenths with the screen centre as origin, offset 10 left and 10
            // up, then divided by scale. On a 1920×1080 screen (scale 1) with the mouse at (960,
            // 540), x is 96 − 96 − 10 = −10 and y is 54 − 54 + 10 = 10.
            this.gameObject.transform.localPosition = (new Vector3(
               (Input.mousePosition.x / 10 - Screen.width / 20) - 10*this.scale_flo, (Input.mousePosition.y / 10 - Screen.height / 20)+ 10*this.scale_flo)/ this.scale_flo);
        }
    }
    public void defaultPosition()
    {
        this.gameObject.transform.localPosition = new Vector3(this.Xpos_flo,this.Ypos_flo,0);
        
    }
    /// <summary>
    /// Sections 0–3 pick sprite sets P1–P4. Any other section stores the numbers but leaves the
    /// sprite unchanged.
    /// </summary>
    public void changeTxt(int targetSection,int targetAbtNum)
    {
        this.enterSection_num = targetSection;
        this.enterAbt_num = targetAbtNum;
        if(targetSection == 0)//part 1
        {
            this.slateTxt_obj.GetComponent<SpriteRenderer>().sprite = this.abtTxtP1[targetAbtNum];
        }
        else if(targetSection == 1)//part 2
        {
            this.slateTxt_obj.GetComponent<SpriteRenderer>().sprite = this.abtTxtP2[targetAbtNum];
        }
        else if(targetSection == 2)//part 3
        {
            this.slateTxt_obj.GetComponent<SpriteRenderer>().sprite = this.abtTxtP3[targetAbtNum];
        }
        else if(targetSection == 3)//part 4
        {
            this.slateTxt_obj.GetComponent<SpriteRenderer>().sprite = this.abtTxtP4[targetAbtNum];
        }
    }
}
