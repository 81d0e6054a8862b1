/*
 * Sets this object's SpriteRenderer sprite from one of three sprite sets, each indexed by
 * targetNum, so callers such as objImgCtr_script.showImg set targetNum first and then call a show
 * method.
 */
using UnityEngine;

public class abImgCtr_script : MonoBehaviour
{
    [SerializeField] private Sprite[] onlyImg;
    [SerializeField] private Sprite[] abtImg;
    [SerializeField] private Sprite[] onlyAbt;

    public int targetNum;
    public void showOnlyImg()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = this.onlyImg[targetNum];
    }
    public void showAbtImg()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = this.abtImg[targetNum];
    }

    public void showOnlyAbt()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = this.onlyAbt[targetNum];
    }
}
