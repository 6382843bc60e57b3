 /*
  * One page dot of the tutorial. SetColorGrey marks the current page and SetColorWhite marks the
  * rest, and each call parses its hex color again.
  */
 using UnityEngine;
 using UnityEngine.UI;

 public class UITutorialPoint : MonoBehaviour {
     public Image imgPoint;

     public void SetColorGrey() {
         Color col = new Color();
         ColorUtility.TryParseHtmlString("#BFBBBBFF", out col);
         imgPoint.color = col;
     }

     public void SetColorWhite() {
         Color col = new Color();
         ColorUtility.TryParseHtmlString("#E6E6E6FF", out col);
         imgPoint.color = col;
     }
 }
