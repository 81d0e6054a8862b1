/*
 * Binds a UI slider to one stored volume level: audioGrp_num 1 means sound effects, and any other
 * value means background music. Start loads the stored 0–100 level into the slider's 0–1 range,
 * and sliderFillMove moves the fill graphic and writes the slider value back to GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class customizeSlider_script : MonoBehaviour
{
    [SerializeField] private int audioGrp_num;
    [SerializeField] private Slider target_sli;
    [SerializeField] private GameObject sliderFill_obj;
    private bool started_bool;
    // Start is called before the first frame update
     void Start()
    {
        // Dividing by 100f yields a float, so a stored level of 40 sets the slider to 0.4.
        if(this.audioGrp_num==1)
        {
            if(GameData.soundEffectAudVal_num!=0)
            {
                this.target_sli.value = GameData.soundEffectAudVal_num/100f;
            }
            else if(GameData.soundEffectAudVal_num==0)
            {
                this.target_sli.value = 0;
            }
        }
        else
        {
            if(GameData.bgmAudVal_num!=0)
            {
                this.target_sli.value = GameData.bgmAudVal_num/100f;
            }
            else if(GameData.bgmAudVal_num==0)
            {
                this.target_sli.value = 0;
            }
        }
        this.sliderFillMove();
        this.started_bool = true;
    }
    public void sliderFillMove()
    {
        // The fill slides from x = -132 at value 0 to x = 0 at value 1, so a value of 0.5 puts it
        // at -66, while z stays -1.
        this.sliderFill_obj.transform.localPosition = new Vector3(-132+(132*this.target_sli.value),0,-1);
        if(this.audioGrp_num == 1)
        {
            // The cast truncates, so 0.257 stores 25. Sound effect 7 plays on every change, but
            // not when Start sets the slider from the stored value.
            GameData.soundEffectAudVal_num = (int) (this.target_sli.value*100);
            if(this.started_bool)
            {
                soundManager_script.soundManagerScript.playSoundEffect(7);
            }
        }
        else
        {
            // This method only stores the music level; soundManager_script.setVol applies it to
            // the music source when that method is called.
            GameData.bgmAudVal_num = (int) (this.target_sli.value*100);
        }
        
    }
}
