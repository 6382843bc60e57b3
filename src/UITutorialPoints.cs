 /*
  * Sizes and places the page-dot container from UITutorial's static dimensions at Start, so it
  * relies on UITutorial.Awake having run first. Tablets raise the container by 130% of hContinue
  * and phones by 110%.
  */
 using UnityEngine;

 public class UITutorialPoints : MonoBehaviour
 {
     public RectTransform containerPoints;
     // Start is called before the first frame update
     void Start()
     {
         containerPoints.sizeDelta = new Vector2(containerPoints.sizeDelta.x, UITutorial.hPoints);
         if (WelveLorInfo.IsTablet(UITutorial.wCanvas)) {
             containerPoints.anchoredPosition = new Vector2(0, UITutorial.hContinue + (UITutorial.hContinue * 30 / 100));
         } else {
             containerPoints.anchoredPosition = new Vector2(0, UITutorial.hContinue + (UITutorial.hContinue * 10 / 100));
         }
     }
 }
