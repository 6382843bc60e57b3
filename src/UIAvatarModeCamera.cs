 /*
  * Builds the name bar of the camera screen. It writes a shortened child name, tints the avatar
  * background with the color WelveLorInfo returns for a color name, and sizes the bar to fit the
  * text. ResizeSizeNameBar then gives the coin indicator the canvas width left beside the bar, so
  * it reruns after every name change.
  */
 using UnityEngine;
 using UnityEngine.UI;

 public class UIAvatarModeCamera : MonoBehaviour {

    [Header("COLOR")]
    public GameObject backgroundColor;
    public Image imgBackgroundColor;
    public PleIQColor color;

    [Header("NAME BAR")]
    public RectTransform nameBar;
    public RectTransform textName;
    public RectTransform canvasUI;
    public RectTransform coinsIndicator;

    public Text textNameChildren;
    public Text textNameCourse;

    private float widthNameBar;
    /// <summary>
    /// The width per character is an estimate, not a measurement: the bar is CIRCLE_SIZE_SPACE plus
    /// the length times LETTER_SIZE, so 10 characters give 30 + 38 = 68.
    /// </summary>
    float LETTER_SIZE = 3.8f;
    float CIRCLE_SIZE_SPACE = 30;

    float WIDTH_BUTTON_STORE = 35;
    float MARGIN_RIGHT = 25;
    float MARGIN_LEFT = 5;

    public void SetNameChildren(string name) {
        string shortName = GetNameShort(name);
        // On phones, a short name over 15 characters keeps only the words longer than three
        // letters, each followed by a space. For example, words of 9, 3 and 6 letters (20
        // characters) become the 9- and 6-letter words, each with a trailing space.
        if (!WelveLorInfo.IsTablet(canvasUI.rect.width) && shortName.Length > 15) {
            string[] shortNameArray = shortName.Split(' ');
            shortName = "";
            foreach(string n in shortNameArray) {
                if (n.Length > 3) shortName = shortName + n + " ";
            }
        }
        textNameChildren.text = shortName;

        ResizeSizeNameBar();
    }

    public void SetAvatarColorBackground(string name) {
        if (!string.IsNullOrEmpty(name)) {
            PleIQColor color = WelveLorInfo.GetWelveLorColorAvatar(name);
            if (color == null) {
                Debug.LogError("<avatar><color> - Color Null");
            }
            this.color = color;
            if (imgBackgroundColor == null) {
                Debug.LogError("<avatar><color> - Background Null");
            }
            imgBackgroundColor.color = color.color;
       } else {
           Debug.LogError("<avatar><color> - Name color background NULL");
       }
    }

    /// <summary>
    /// Splits on single spaces. With four or more words, it keeps the first three when word two has
    /// at most three letters and word three has more; the first four when both are that short;
    /// otherwise words one and three. Three words keep words one and three, and one or two words
    /// return the name unchanged.
    /// </summary>
    public string GetNameShort(string name) {
        string[] names = name.Split(' ');
        string nameShort = "";
        if (names.Length >= 4) {
            if (names[1].Length <= 3 && names[2].Length > 3) {
                nameShort = names[0] + " " + names[1] + " " + names[2];
            } else if (names[1].Length <= 3 && names[2].Length <= 3) {
                nameShort = names[0] + " " + names[1] + " " + names[2] + " " + names[3];
            } else {
                nameShort = names[0] + " " + names[2];
            }
        } else if (names.Length == 3) {
            nameShort = names[0] + " " + names[2];
        } else if (names.Length <= 2) {
            nameShort = name;
        }
        return nameShort;
    }

    public void ResizeSizeNameBar() {
        if (textNameChildren == null) {
            Debug.LogError("<avatar><children> - NULL textNameChildren");
        }
        float textWidth = textNameChildren.text.Length * LETTER_SIZE;

        // PUSH NAME BAR
        widthNameBar = CIRCLE_SIZE_SPACE + textWidth;
        nameBar.sizeDelta = new Vector2(widthNameBar, nameBar.rect.height);
        textName.sizeDelta = new Vector2(textWidth, textName.rect.height);
        textName.localPosition = new Vector2(20f, 0); // Push the text inside the image


        // CALCULATE MARGINS
        float marginRight = widthNameBar + MARGIN_RIGHT;
        float marginLeft = WIDTH_BUTTON_STORE + MARGIN_LEFT;

        // FIX MARGINS
        // 1 = 1280, 1.3 = 980
        float factor = 1f;
        float marginSize = 0f;
        // A scaler of 1 leaves the width unchanged. Otherwise factor is 2 minus scaler, so 0.7
        // gives 1.3 and a marginSize of 1.1, and any other factor gets 1.045.
        if (UIController.scaler == 1f) {
            marginSize = 1f;
        } else {
            factor = 1f + (1f - UIController.scaler);
            if (factor == 1.3f) {
                marginSize = 1.1f;
            } else {
                marginSize = 1.045f;
            }
        }

        // For example, a canvas of 300 with scaler 1 and a bar of 68 gives 300 - 40 - 93 = 167 for
        // the coins.
        float widthUICoins = (canvasUI.rect.width * factor * marginSize) - marginLeft - marginRight;


        // SET PUSH COIN LEFT

        if (WelveLorInfo.IsTablet(canvasUI.rect.width)) {
            // Tablet canvases under 330 wide use the phone layout. Wider ones keep the indicator's
            // width and set its x to half the canvas minus half the indicator.
            if (canvasUI.rect.width < 330f){
               coinsIndicator.sizeDelta = new Vector2(widthUICoins, coinsIndicator.rect.height);
                coinsIndicator.localPosition = new Vector2(marginRight, coinsIndicator.localPosition.y);
            } else {
                coinsIndicator.anchoredPosition = new Vector2(canvasUI.rect.width / 2 - coinsIndicator.rect.width / 2, coinsIndicator.localPosition.y);
            }
        } else {
            coinsIndicator.sizeDelta = new Vector2(widthUICoins, coinsIndicator.rect.height);
            coinsIndicator.localPosition = new Vector2(marginRight, coinsIndicator.localPosition.y);
        }
    }
 }
