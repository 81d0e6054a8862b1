/*
 * Counts presses on this collider and reports them with its button number to the intro manager.
 */
using UnityEngine;

public class scene7_Intro_btn_puzzle_script : MonoBehaviour
{
    [SerializeField] private int btn_num;

    private int triger_num = 0;

    private void OnMouseDown()                              // detect mouse press down
    {
        // The first press sends 1; the manager reacts only to counts 1 and 2.
        triger_num++;                                     // triger count add one

        GameObject.Find("intro_maneger").GetComponent<scene7_Intro_main_puzzle_script>().btnDown(btn_num, triger_num);
    }
}
