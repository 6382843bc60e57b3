/*
 * Option slot for an ordering exercise. It plays its clip when touched, can be made
 * non-interactive, switches its button between normal and held-down colours, and repaints for the
 * unmarked, correct and wrong states. Each physics step it moves toward targetPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionOrderSequence : MonoBehaviour
{
	[Header("Elements")]
	public Image background;

	[Header("Color")]
	public Color green;
	public Color red;
	public Color blue;
	public Color grey;

    [Header("Data")]
    public Text text;
	public Transform cardSlot;

	public UICardOrderSequence cardOrderSequence;
	public int orderCorrect;
    public Button button;
    ColorBlock normalColors;
    ColorBlock pressedColors;

    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public int index;
    internal AudioClip clip;

    [HideInInspector]
    public Vector3 targetPos;
    

    public void Touch()
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void SetDisabled(bool disabled)
    {
        button.interactable = !disabled;
    }

    public void SetPressed(bool pressed)
    {
        if( pressed )
        {
            button.colors = pressedColors;
        }
        else
        {
            button.colors = normalColors;
        }
    }

    private void Start()
    {
        normalColors = button.colors;
        pressedColors = button.colors;
        // The pressed block is a copy whose normal colour takes the pressed tint, so
        // SetPressed(true) shows the button as held down. Both blocks are captured here, so
        // SetPressed depends on Start having run.
        pressedColors.normalColor = pressedColors.pressedColor;
    }

    public void SetNormal()
	{
		background.color = Color.white;
		text.color = blue;
	}
	
	public void SetCorrect()
	{
		background.color = green;
		text.color = Color.white;
	}
	
	public void SetIncorrect()
	{
		background.color = red;
		text.color = Color.white;
	}

	private void FixedUpdate()
	{
		// Covers 40% of the remaining distance per fixed step: a gap of 100 shrinks to 60, then
		// 36, then 21.6.
		transform.position += (targetPos - transform.position) * 0.4f;
	}
}
