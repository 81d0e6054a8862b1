/*
 * Plays numbered narration clips on this object's own AudioSource at the stored effect volume,
 * forwards effect requests to the shared sound manager, and shows two pointer objects. readLines
 * uses the AudioSource cached in Start, so Start must have run first.
 */
using UnityEngine;

public class finalScoreBox_script : MonoBehaviour
{
    [SerializeField] private AudioClip[] lines_audClip_array;
    [SerializeField] private GameObject pointer_obj1;
    [SerializeField] private GameObject pointer_obj2;

    private AudioSource main_audSor;
    void Start()
    {
        this.main_audSor = this.gameObject.GetComponent<AudioSource>();
    }

    public void readLines(int targetLines)
    {
         this.main_audSor.volume = GameData.soundEffectAudVal_num/100f;
        this.main_audSor.clip = this.lines_audClip_array[targetLines];
        this.main_audSor.Play();
    }
    public void soundEffect(int targetEffect)
    {
        soundManager_script.soundManagerScript.playSoundEffect(targetEffect);
    }
    public void emphasizeMap()
    {
        this.pointer_obj1.SetActive(true);
        this.pointer_obj2.SetActive(true);
    }
}
