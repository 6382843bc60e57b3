/*
 * Sizes the letter image, drawing canvas and base canvas as squares whose side is the parent
 * container's height. Init is called on the drawing canvas only after these sizes are set.
 */
using UnityEngine;

public class LetterCanvas : MonoBehaviour {

    public RectTransform rectImageLetter;
    public RectTransform rectDrawCanvas;
    public RectTransform rectBaseCanvas;
    RectTransform container;

    public void Start()
    {
        container = this.gameObject.transform.parent.GetComponent<RectTransform>();
        rectImageLetter.sizeDelta = new Vector2(container.rect.height, container.rect.height);
        rectDrawCanvas.sizeDelta = new Vector2(container.rect.height, container.rect.height);
        rectBaseCanvas.sizeDelta = new Vector2(container.rect.height, container.rect.height);

        rectDrawCanvas.GetComponent<Challenge_C2_Draw>().Init();
    }
}
