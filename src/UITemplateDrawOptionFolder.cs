/*
 * Extends a template option with a name bar whose tint is set from a hex colour string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITemplateDrawOptionFolder : UITemplateDrawOption
{
    public Color colorBarName;
    public Text textBarName;
    public Image imgBarName;
    public int numOptions = 0;

    public FolderDrawOption folder;

    /// <summary>
    /// Sets the color bar.
    /// </summary>
    /// <param name="hex">Hex.</param>
    public void SetColorBar(string hex)
    {
        // The parsed colour is stored in colorBarName and then applied to the bar image.
        ColorUtility.TryParseHtmlString(hex, out this.colorBarName);
        this.imgBarName.color = this.colorBarName;
    }
}
