/*
 * Tags a drop bin with the gender code that UGW_Word compares on drop, shows its label and sprite,
 * and sizes its trigger to a blockSize square.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGW_Bucket : MonoBehaviour
{
    public string gender;
    public Text uiText;

    public void Set(string g, string genderName, Sprite spr, int fsize)
    {
        gender = g;
        uiText.text = genderName;
        gameObject.GetComponent<Image>().sprite = spr;
        uiText.fontSize = fsize;
        gameObject.GetComponent<BoxCollider2D>().size = Vector2.one * Challenge_LIN_VIS_Use_Gender_Words_1.instance.blockSize;
    }
}
