/*
 * Single star that turns gold with a pop animation, or turns grey without one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPetStarCalbenix : MonoBehaviour
{
    public AnimateScalePopUp anim;
    public Image imgStart;
    public Color grey;
    public Color gold;

    public void PutGold()
    {
        anim.TouchOneTime();
        imgStart.color = gold;
    }

    public void PutGrey()
    {
        imgStart.color = grey;
    }
}
