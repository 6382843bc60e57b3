/*
 * Resizes a menu bar option once at Start, depending on whether IsTablet classes the canvas width
 * as a tablet. Tablets get a taller label shifted left. Other widths get a smaller icon and, for
 * the Progress option on narrow canvases, a narrower label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuBarOption : MonoBehaviour {
	
	public RectTransform textOption;
	public RectTransform imageOption;
	public RectTransform canvas;
	
	// Use this for initialization
	private void Start () {
		if(WelveLorInfo.IsTablet(canvas.rect.width))
		{
			textOption.sizeDelta = new Vector2(0,textOption.rect.height+(textOption.rect.height*25/100));
			textOption.localPosition = new Vector2(textOption.localPosition.x - (textOption.rect.height*25/100), textOption.localPosition.y);
		}else{

			// Shrinks the icon to a square 60% of its width, so a width of 100 becomes 60 by 60,
			// and moves its y position 40% toward zero.
			float d = imageOption.rect.width-(imageOption.rect.width*40/100);
			imageOption.sizeDelta = new Vector2(d,d);
			imageOption.localPosition = new Vector2(imageOption.localPosition.x, imageOption.localPosition.y-(imageOption.localPosition.y*40/100));

		if (textOption.name.Contains("Progress")) {
				if (canvas.rect.width <= 145f) {
					float l = textOption.rect.width * 5f / 100f;
					textOption.sizeDelta = new Vector2 (l, textOption.rect.height);
					textOption.localPosition = new Vector2 (textOption.localPosition.x - l, textOption.localPosition.y);
				}	
			}
		}
	}
}
