/*
 * One cell on the water path: either a numbered hole the player fills, or a start or goal tile
 * that shows an icon. The challenge sets up each cell with SetData, turns the ends into tiles with
 * NotAHole, orients its outgoing pipe with SetPipe and hides its number with Close. A matching
 * card dropped on it calls Complete. The open flag, read through IsOpen, decides whether water
 * passes this cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challenge_MAT_VIS_1_Hole : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler
{
    public enum PIPEDIR
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }
    public Image holeBG;
    public Image holeColor;
    public Image holeTexture;
    public RectTransform fxHoleEmpty;
    public RectTransform fxHoleCorrect;
    public Text uiNumber;
    public int direction;
    public RectTransform pipe;
    public Material pipeOpened;
    public PIPEDIR pipeDirection;

    private RectTransform holeRect;
    private BoxCollider2D boxCol;
    private bool open;
    private bool isAHole;
    private Image pipeImage;
    private int number;


    void Awake()
    {
        holeRect = GetComponent<RectTransform>();
        boxCol = GetComponent<BoxCollider2D>();

        pipeImage = pipe.GetComponent<Image>();
        pipe.gameObject.SetActive(false);
    }

    void Start()
    {
        // The empty-hole glow fades to half alpha and back every 5 seconds while it spins. It only
        // shows once Close activates it.
        LeanTween.alpha(fxHoleEmpty, .5f, 5).setEase(LeanTweenType.easeInOutCirc).setLoopPingPong();
        LeanTween.rotate(fxHoleEmpty, -180, 5).setLoopCount(100);
    }

    public bool IsOpen()
    {
        return open;
    }

    public bool IsAHole()
    {
        return isAHole;
    }

    public int GetNumber()
    {
        return number;
    }

    /// <summary>
    /// Makes the cell an icon-only tile with its collider off, so cards cannot land on it. Clearing
    /// open and isAHole keeps the tile out of the count of fillable holes and out of the flow
    /// check. isStart also hides the background, makes the colour transparent and enlarges the icon
    /// to 1.4×.
    /// </summary>
    public void NotAHole(Sprite t, bool isStart = false)
    {
        fxHoleEmpty.gameObject.SetActive(false);
        fxHoleCorrect.gameObject.SetActive(false);

        if (isStart)
        {
            holeBG.gameObject.SetActive(false);
            holeColor.color = new Color32(0, 0, 0, 0);
            holeTexture.transform.localScale = Vector2.one * 1.4f;
        }

        boxCol.enabled = false;
        uiNumber.gameObject.SetActive(false);
        holeTexture.gameObject.SetActive(true);
        holeTexture.sprite = t;

        open = false;
        isAHole = false;
    }

    /// <summary>
    /// dir is the step used to reach this cell: 1 right, 0 down, -1 left. The challenge reads it to
    /// orient the previous cell's pipe.
    /// </summary>
    public void SetData(int dir, int num, Color col)
    {
        holeTexture.gameObject.SetActive(false);
        fxHoleEmpty.gameObject.SetActive(false);
        fxHoleCorrect.gameObject.SetActive(false);
        holeColor.color = col;
        direction = dir;
        number = num;
        uiNumber.text = number.ToString();
        open = true;
        isAHole = true;
    }

    /// <summary>
    /// Marks the hole filled again and turns its collider off, so no further card can land here.
    /// </summary>
    public void Complete(Color col)
    {
        fxHoleEmpty.gameObject.SetActive(false);
        CompletedEffect();
        holeColor.color = col;
        uiNumber.text = number.ToString();
        open = true;
        isAHole = true;
        boxCol.enabled = false;
    }

    public void CompletedEffect()
    {
        fxHoleCorrect.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        fxHoleCorrect.gameObject.SetActive(true);
        fxHoleCorrect.transform.localScale = Vector2.zero;
        // The ring grows from zero to 1.1× while it fades from opaque white to transparent, both
        // over half a second.
        LeanTween.alpha(fxHoleCorrect, 0f, .5f).setEase(LeanTweenType.easeInCirc);
        LeanTween.scale(fxHoleCorrect.gameObject, Vector2.one * 1.1f, .5f).setEase(LeanTweenType.easeOutCirc);
    }

    /// <summary>
    /// The rotations assume the pipe art points right at 0°.
    /// </summary>
    public void SetPipe(PIPEDIR pipeDirection)
    {
        pipe.gameObject.SetActive(true);
        switch (pipeDirection)
        {
            case PIPEDIR.Up:
                pipe.localRotation = Quaternion.Euler(0, 0, 90);
                break;
            case PIPEDIR.Down:
                pipe.localRotation = Quaternion.Euler(0, 0, -90);
                break;
            case PIPEDIR.Left:
                pipe.localRotation = Quaternion.Euler(0, 0, 180);
                break;
            case PIPEDIR.Right:
                pipe.localRotation = Quaternion.Euler(0, 0, 0);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shows '?' in place of the number, greys the cell and its pipe, and clears open so the water
    /// stops here. The collider stays enabled, so cards can still be dropped on the cell.
    /// </summary>
    public void Close()
    {
        fxHoleEmpty.gameObject.SetActive(true);
        CloseValve();
        uiNumber.gameObject.SetActive(true);
        uiNumber.text = "?";
        holeColor.color = new Color32(191, 191, 191, 200);
        open = false;
    }

    public void Open()
    {
        OpenValve();
        open = true;
    }

    public void OpenValve()
    {
        pipeImage.color = Color.white;
        pipeImage.material = pipeOpened;
    }

    public void CloseValve()
    {
        pipeImage.material = null;
        pipeImage.color = new Color32(191, 191, 191, 100);
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (Challenge_MAT_VIS_1_Sequence._instance.blockInteraction)
        {
            return;
        }

        // Number 0 is the start tile. Closed holes, which show '?', stay silent.
        if (number != 0 && open)
        {
            
            LeanTween.scale(holeColor.gameObject, Vector2.one * 1.2f, .5f).setEase(LeanTweenType.easeOutCirc).setLoopPingPong(1);
            Challenge_MAT_VIS_1_Sequence._instance.PlayNumberSound(number);
        }
    }

}
