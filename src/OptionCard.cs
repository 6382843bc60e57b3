/*
 * A card view: SetColor tints the ProceduralImage on the same object, and SetText writes the label
 * into tex.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;
using UnityEngine.UI;

public class OptionCard : MonoBehaviour
{
    public Text tex;
    
    public void SetColor(Color col)
    {
        GetComponent<ProceduralImage>().color = col;
    }

    public void SetIcon(Texture2D im)
    {
    }

    public void SetText(string text)
    {
        tex.text = text;
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
