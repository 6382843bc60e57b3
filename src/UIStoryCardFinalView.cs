/*
 * Shows a given sprite on the final story card's image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoryCardFinalView : MonoBehaviour
{
	[Header("Image")]
	public Image image;

    public void SetImage( Sprite sp )
    {
        image.sprite = sp;
    }
}
