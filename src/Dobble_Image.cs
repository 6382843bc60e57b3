/*
 * Shows one clickable picture in a grid of images and reports clicks to the Dobble challenge.
 * SetImage stores the id and grid index and gives the picture a random tilt and size.
 * AdjustPosition nudges it by its grid index. OnClick compares its id with the challenge's current
 * image to choose the correct or wrong handler.
 */
using UnityEngine;

public class Dobble_Image : MonoBehaviour
{
    /// <summary>
    /// The three scales a picture can get; index 2 is also the fixed scale for the centre slot.
    /// </summary>
    float[] scaleAmplifiers = {0.8f,1f,1.2f};

    public string nameId;
    int indexPos;

    UnityEngine.UI.Image imageSprite;
    RectTransform imageRect;

    public Sprite sprite;

    public void SetImage(string id, int index, Sprite spr)
    {
        transform.name = id;
        nameId = id;
        sprite = spr;
        indexPos = index;

        imageSprite = GetComponent<UnityEngine.UI.Image>();
        imageRect = GetComponent<RectTransform>();

        imageSprite.sprite = spr;
        gameObject.SetActive(true);

        // The integer overload returns a whole-degree tilt from -20 to 19.
        imageRect.rotation = Quaternion.Euler(0,0, Random.Range(-20,20));
        imageRect.localScale = Vector3.one * scaleAmplifiers[Random.Range(0,scaleAmplifiers.Length)];
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener( OnClick);
    }

    /// <summary>
    /// Pushes the picture away from the grid centre by a third of its height: index 1 up, 3 left, 5
    /// right, 7 down; index 4 is enlarged instead. Example: a height of 90 moves it by 30.
    /// </summary>
    public void AdjustPosition()
    {
        float x = imageRect.anchoredPosition.x;
        float y = imageRect.anchoredPosition.y;
        float s = imageRect.sizeDelta.y;

        switch (indexPos)
        {
            case 1: imageRect.anchoredPosition = new Vector2(x,y + s/3); break;

            case 2: 
            case 6: break;

            case 3: imageRect.anchoredPosition = new Vector2(x - s/3,y); break;

            case 4: imageRect.localScale = Vector3.one * scaleAmplifiers[2]; break;

            case 5: imageRect.anchoredPosition = new Vector2(x + s/3,y); break;

            case 7: imageRect.anchoredPosition = new Vector2(x,y - s/3); break;

            default: break;
        }
    }

    void OnClick()
    {
        // Strips the sprite name to the id reported to the challenge, e.g. "sticker_cat_1" becomes
        // "cat".
        string id = imageSprite.name.Replace("sticker_", "").Replace("_1","");

        Debug.Log("<dobble> " + id);

        // The correct check uses nameId, not the stripped sprite name.
        if (nameId == Challenge_LIN_VIS_Dobble_1.instance.current.nameId)
            Challenge_LIN_VIS_Dobble_1.instance.OnDropCorrect(id);
        else
            Challenge_LIN_VIS_Dobble_1.instance.OnDropWrong(id);
    }
}
