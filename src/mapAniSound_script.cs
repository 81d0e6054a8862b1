/*
 * Plays an effect clip through the sound manager's main source.
 */
using UnityEngine;

public class mapAniSound_script : MonoBehaviour
{
    
    public void soundEffect(int targetSound)
    {
        soundManager_script.soundManagerScript.playFromMain(targetSound);
    }
}
