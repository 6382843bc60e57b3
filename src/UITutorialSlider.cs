 /*
  * Lays out one tutorial page in UITutorial's content strip: the page size and x offset, font
  * sizes, title and text boxes, and the image box. These are chosen by tablet or phone, canvas
  * width and screen shape. Every size comes from UITutorial's static dimensions, so SetPosition
  * needs UITutorial.Awake to have run.
  */
 using UnityEngine;
 using UnityEngine.UI;

 public class UITutorialSlider : MonoBehaviour {
    public UIImageDownload imgDownload;
    public RectTransform slider;
    public RectTransform containerImage;
    public RectTransform containerTextTitle;
    public RectTransform containerTextInfo;
    public Image imageSlider;
    public Text textTitle;
    public Text textInfo;

    public static float hImage;
    public static float hText;
    public static float spaceUsedX;
    int sizeText;
    public WelveLorDpiText dpiTitle;
    public WelveLorDpiText dpiInfo;

    /// <summary>
    /// i is the 1-based page number; pages are placed one canvas width apart through the static
    /// spaceUsedX, which is set to one width once the first page (nS) is placed, so a pass starts
    /// from there whatever an earlier visit left.
    /// </summary>
    public void SetPosition(int i) {
         // The height leaves room for the continue button and dots; for example, 480 - (26 + 3.9)
         // = 450.1 on a 200 × 480 phone canvas.
         slider.sizeDelta = new Vector2(UITutorial.wCanvas, UITutorial.hCanvas - (UITutorial.hContinue + UITutorial.hPoints));
         float posX = 0f;

         // Page 1 sits at x 0. A later page takes the running offset, which then grows by one
         // width, so at width 200 pages 2 and 3 land at 200 and 400.
         if (i == 1) {
             posX = 0;
             spaceUsedX = spaceUsedX + UITutorial.wCanvas;
         } else {
             posX = spaceUsedX;
             spaceUsedX = spaceUsedX + UITutorial.wCanvas;
         }

         slider.localPosition = new Vector2(posX, 0f);

         // TEXT SIZE
         if (WelveLorInfo.IsTablet(UITutorial.wCanvas)) {
             // Tablet text is size 14 on 4:3-like screens and 11 otherwise, with the same boxes
             // for both. Phones use size 7 at width 160 or less, and 8 otherwise.
             if (isScreen43()) {
                 // Screen 4:3
                 sizeText = 14;
                 SetContainerTextTitle(0.4f, 2.4f);
                 SetContainerTextInfo(1.1f, 1.2f);
             } else {
                 // Screen 3:2
                 sizeText = 11;
                 SetContainerTextTitle(0.4f, 2.4f);
                 SetContainerTextInfo(1.1f, 1.2f);
             }
         } else {
             if (UITutorial.wCanvas <= 160) {
                 sizeText = 7;
             } else {
                 sizeText = 8;
             }
             SetContainerTextTitle(0.5f, 2.5f);
             SetContainerTextInfo(1.4f, 1.2f);
         }

         // The title is one size larger than the body, and each size is also passed to its
         // WelveLorDpiText.
         textTitle.fontSize = sizeText + 1;
         dpiTitle.sizeText = textTitle.fontSize;
         textInfo.fontSize = sizeText;
         dpiInfo.sizeText = textInfo.fontSize;

         // IMG SIZE
         float w;
         float h;
         // The image box is a share of the canvas width with a fixed height ratio; for example, a
         // 200-wide phone canvas that isn't 3:2 gets 184 × 224.48.
         if (WelveLorInfo.IsTablet(UITutorial.wCanvas)) {
            if (isScreen32()) {
                 //Screen 3:2
                 w = UITutorial.wCanvas * 0.65f;
                 h = w * 1.4f;
                 SetContainerImagePosition(23);
             } else {
                // Screen 4:3
                 w = UITutorial.wCanvas * 0.80f;
                 h = w * 1.08f;
                 SetContainerImagePosition(23);
             }
         } else {
             if (UITutorial.wCanvas <= 160) {
                 w = UITutorial.wCanvas * 0.92f;
                 h = w * 1.0f;
                 // Narrow phones place the image by hContinue rather than by a share of the canvas
                 // height.
                 containerImage.anchoredPosition = new Vector2(0, UITutorial.hContinue * 3.25f);
             } else if (isScreen32()) { 
                 w = UITutorial.wCanvas * 0.92f;
                 h = w * 1.05f;
                 SetContainerImagePosition(25);
             } else {
                 w = UITutorial.wCanvas * 0.92f;
                 h = w * 1.22f;
                 SetContainerImagePosition(24);
             }
         }

         containerImage.sizeDelta = new Vector2(w, h);

         // Also resets UITutorial.movedPosX, so each new layout pass starts the drag offset at 0.
         if (i == UITutorial.nS) {
             spaceUsedX = UITutorial.wCanvas;
             UITutorial.movedPosX = 0;
          }

     }

     void SetContainerImagePosition(float num) {
         // num is a percent of the canvas height, so 23 on a height of 1000 gives 230.
         containerImage.anchoredPosition = new Vector2(0, (UITutorial.hCanvas * num) / 100);
     }

     void SetContainerTextTitle(float s, float p) {
         // The height is 2s times hContinue and the y is p times hContinue; for example, s 0.5 and
         // p 2.5 with hContinue 26 give a height of 26 at y 65.
         containerTextTitle.sizeDelta = new Vector2(UITutorial.wCanvas, UITutorial.hContinue * (s * 2));
         containerTextTitle.anchoredPosition = new Vector2(0, UITutorial.hContinue * p);
     }
     
     void SetContainerTextInfo(float s, float p) {
         containerTextInfo.sizeDelta = new Vector2(UITutorial.wCanvas, UITutorial.hContinue * s);
         containerTextInfo.anchoredPosition = new Vector2(0, UITutorial.hContinue * p);
     }

     /*
      * 3:2 -> width: 768, height 1152, 
      * 4:3 -> width: 768, height 1025
      */

     bool isScreen32() {
         // Returns true when a third of the height and half the width differ by at most 10% of
         // that third; for example, 768 × 1152 gives 384 and 384.
         float h = (UITutorial.hCanvas / 3f); // height corresponden to 1:3
         float w = UITutorial.wCanvas / 2f;
         float por = (h * 10 / 100);
         float val = h - w;
         if (val < 0) val = val * -1;
         if (val <= por) return true;
         return false;
     }

     /// <summary>
     /// Runs the same test with a quarter of the height and a third of the width. 768 × 1024 gives
     /// 256 and 256, while 768 × 1152 gives 288 against 256, beyond the 28.8 allowed.
     /// </summary>
     bool isScreen43() {
         float h = (UITutorial.hCanvas / 4f); // height corresponden to 1:4
         float w = UITutorial.wCanvas / 3f;
         float por = (h * 10 / 100);
         float val = h - w;
         if (val < 0) val = val * -1;
         if (val <= por) return true;
         return false;
     }
 }
