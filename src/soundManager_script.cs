/*
 * Acts as the single audio hub, reached through the static soundManagerScript that Awake sets, so
 * the last instance to wake replaces it. The main source plays readings, held lines and
 * playFromMain effects, the sub source plays playSoundEffect effects, and the bgm source plays
 * music. A new clip therefore cuts off only the previous clip on that same source. setVol maps the
 * stored 0–100 levels to 0–1 volumes, and the play methods leave volume unchanged.
 */
using UnityEngine;

public class soundManager_script : MonoBehaviour
{

    [SerializeField] private AudioSource main_audSor;
    [SerializeField] private AudioSource sub_audSor;
    [SerializeField] private AudioSource bgm_audSor;

    [SerializeField] private AudioClip[] abt_audClip;
    [SerializeField] private AudioClip[] soundEffict_audClip;
    [SerializeField] private AudioClip[] bgm_audClip;
    [SerializeField] private AudioClip holdLines_audClip;

    public static soundManager_script soundManagerScript;
    private void Awake()
    {
        soundManagerScript = this;
    }
    /// <summary>
    /// Main and sub stop, but music keeps playing.
    /// </summary>
    public void stopAll()
    {
        this.main_audSor.Stop();
        this.sub_audSor.Stop();
    }
    public void setVol()
    {
        // A stored effect level of 35 gives 0.35 on both the main and sub sources.
        if(GameData.soundEffectAudVal_num != 0)
        {
            this.main_audSor.volume = GameData.soundEffectAudVal_num/100f;
            this.sub_audSor.volume = GameData.soundEffectAudVal_num/100f;
        }
        else
        {
            this.main_audSor.volume = 0;
            this.sub_audSor.volume = 0;
        }
        if(GameData.bgmAudVal_num != 0)
        {
            this.bgm_audSor.volume = GameData.bgmAudVal_num/100f;
        }
        else
        {
            this.bgm_audSor.volume = 0;
        }
    }
    public void holdLines()
    {
        this.main_audSor.clip = this.holdLines_audClip;
        this.main_audSor.Play();
    }
    public void setBgm(int targetBgm)
    {
        this.bgm_audSor.clip = this.bgm_audClip[targetBgm];
        this.bgm_audSor.Play();
    }
    public void playReading(int readingSerial_num)
    {
        
        this.main_audSor.clip=this.abt_audClip[readingSerial_num];
        this.main_audSor.Play();
    }
    public void playSoundEffect(int soundEffectSerial_num)
    {
        
        this.sub_audSor.clip=this.soundEffict_audClip[soundEffectSerial_num];
        this.sub_audSor.Play();
    }
    public void playFromMain(int soundEffectSerial_num)
    {
        
        this.main_audSor.clip=this.soundEffict_audClip[soundEffectSerial_num];
        this.main_audSor.Play();
    }
}
