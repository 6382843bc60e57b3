/*
 * Provides the two kinds of UI pieces the vowel-filling challenge creates. A letter tile shows its
 * character, or stays blank if it is a vowel, and is painted by dragging over it. Each accepted
 * drag step adds a brush stamp, and once enough stamps exist the tile reveals its vowel and
 * reports to the challenge. A vowel button forwards its clicks for validation, and the challenge
 * enables, disables or checks it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Medial_Final_Filling_Letter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Text uiText;
	public char letter;
	public char vowel;
	public int circlePosition;
    public Transform maskContainer;
	public Transform paintBrush;
	public Image background;
	public GameObject hint;

	private Color32 fillCollor = new Color32(22, 204, 144, 255);
	private List<Vector2> paintedAreas = new List<Vector2>();
	private bool drag;
	private Vector3 lastPos;
	private float brushSize;
	/// <summary>
	/// Counts stamps placed, not covered area, so overlapping stamps still count.
	/// </summary>
	private int progressFill = 0;
	private int totalToFill;
	private bool complete;
	private float holeRatio;

    //==========
    public void Set(VocalWord vw, int index, float ratio, int totalToFillOverdrive=0)
    {
        // The tile reads from both forms of the word: charArray gives the real character, and
        // letters gives a space for vowels.
        circlePosition = index;

        //character conformation
        letter = vw.charArray[index];
        vowel = vw.letters[index];

        //word conformation
        uiText.text = (vowel != ' ') ? letter.ToString().ToUpper() : "";

        // ratio is the grid cell width. The drag radius is twice this value and the brush is a
        // quarter of it, so a 56.25 cell gives 14.06-pixel stamps.
        holeRatio = ratio;
        brushSize = ratio/4;

        // A target of 0 means use the default stamp count: 59 on tablets and 43 on other devices.
        if (totalToFillOverdrive == 0)
        {
            if (WelveLorInfo.IsTablet())
            {
                totalToFill = 59;
            }
            else
            {
                totalToFill = 43;
            }
        }
        else
        {
            totalToFill = totalToFillOverdrive;
        }
    }

    public void ShowVowel()
    {
        vowel = letter;
        uiText.text = vowel.ToString().ToUpper();
    }
    //==========

    private void Start()
	{
		hint.gameObject.SetActive(false);
	}

	/// <summary>
	/// While dragging, each frame either completes the tile or tries to place one stamp. Dragging a
	/// tile other than the current target reports a wrong order and ends the drag.
	/// </summary>
	private void Update()
    {
		if(complete)
			return;

		if(drag)
		{
            if (progressFill >= totalToFill)
			{
				Complete();
			}
			else
			{
				if(Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.currentCircleToPaint != circlePosition)
				{
					Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.OptionBad("vowel_incorrect_order", Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.currentCircleToPaint);
					drag = false;
					return;
				}
                // Pointer positions farther than twice holeRatio from the tile centre are ignored.
                if (Vector2.Distance(Input.mousePosition, transform.position) > holeRatio * 2)
				{
					return;
				}

                // A stamp is placed only after the pointer moves more than a quarter of the brush
                // size since the last one. With a 14.06 brush that is about 3.5 pixels.
                if(Vector2.Distance(lastPos,Input.mousePosition) > (brushSize/4))
                {
                    lastPos = Input.mousePosition;
					Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.PlayePencilSound();
					Transform obj = GameObject.Instantiate(paintBrush, maskContainer);
					RectTransform rt = obj.GetComponent<RectTransform>();
					Image img = obj.GetComponent<Image>();
					
					rt.sizeDelta = new Vector2(brushSize, brushSize);
					rt.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
					img.color = Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.fillColor;
					obj.transform.position = lastPos;
                    paintedAreas.Add(obj.transform.position);
                    progressFill++;
				}
			}
		}
    }

    /// <summary>
    /// Drags start only while a target tile is set, input is open and this tile is not done.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
	{
		if(Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.currentCircleToPaint == -1)
			return;
		if(Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.blockInteraction)
			return;
		if(complete)
			return;
		
		drag = true;
    }

	public void OnPointerUp(PointerEventData eventData)
	{
		if(Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.blockInteraction)
			return;
		if(complete)
			return;
		
		Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.StopPencilSound();
		drag=false;
    }

	/// <summary>
	/// Turning the hint off before on makes it activate again even when already visible. ShowHint
	/// uses normal scale and ShowGlow uses 1.3×.
	/// </summary>
	public void ShowHint()
	{
		hint.transform.localScale = Vector3.one;
		hint.gameObject.SetActive(false);
		hint.gameObject.SetActive(true);
	}

	public void ShowGlow()
	{
		hint.transform.localScale = Vector3.one * 1.3f;
		hint.gameObject.SetActive(false);
		hint.gameObject.SetActive(true);
	}

	private bool IsPaintedArea(Vector3 attemptAreaToPaint)
    {
        foreach (Vector2 item in paintedAreas)
        {
            if (Vector2.Distance(item, attemptAreaToPaint) < (brushSize/3))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the stamps, shows the letter and notifies the challenge. complete stops any further
    /// painting.
    /// </summary>
    private void Complete()
    {
        complete = true;
        background.color = Color.white;
		paintedAreas = new List<Vector2>();
		foreach (Transform item in maskContainer)
		{
			GameObject.Destroy(item.gameObject);
		}

        ShowVowel();
        Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.OptionFillGood(circlePosition);
    }
}

public class Medial_Final_Filling_Vowel : MonoBehaviour
{
	public Text uiText;
	private Image m_imageBackground;
	public char vowel;
    public Color32 col;
	private Button m_button;
	public GameObject checkMark;
	private void Awake()
	{
		m_imageBackground = GetComponent<Image>();
		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(OnClick);
		checkMark.SetActive(false);
	}

    public void Set(char v, Color32 c)
	{
		vowel = v;
		uiText.text = v.ToString();
		m_imageBackground.color = c;
        col = c;
	}
	public void Restore()
	{
		checkMark.SetActive(false);
		m_button.interactable = true;
	}

	/// <summary>
	/// The check mark pops in with a bounce from zero scale. This button's colour becomes the brush
	/// colour for painting.
	/// </summary>
	public void SetCorrect()
	{
		checkMark.SetActive(true);
		checkMark.transform.localScale = Vector2.zero;
		LeanTween.scale(checkMark, Vector2.one, 0.5f).setEaseOutBounce();
        Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.fillColor = col;
    }
	public void SetDisabled()
	{
		m_button.interactable = false;
	}
	
	/// <summary>
	/// Clicks are dropped while the challenge blocks input.
	/// </summary>
	private void OnClick()
	{
		if(Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.blockInteraction)
			return;
		
		Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance.ValidateVowel(vowel);
	}
}
