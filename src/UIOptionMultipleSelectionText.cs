/*
 * Text answer with a ring indicator. A touch toggles selection, colours the inner point green or
 * white, calls onSelect and then plays the option's clip through the shared questionAudio source.
 * The marking methods repaint the background, ring parts and text for the unmarked, correct and
 * wrong states, and of these only SetNormal clears selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIOptionMultipleSelectionText : UIOptionMultipleSelection
{
	[Header("Text")]
	public Text textOption;
    /// <summary>
    /// Internal fields are not serialized by Unity, so this clip must be assigned from code.
    /// </summary>
    internal AudioClip clip;

    [Header("Circles")]
	public Image ring_border;
	public Image ring_fill;
	public Image ring_point;

	[Header("Background")]
	public Image background;
	
	[Header("Signals")]
	public Image symbol_checkmark;
	public Image symbol_equis;
	
	[Header("Colours")]
	public Color green;
	public Color red;
	public Color blue;
	public Color grey;
    

    [Header("Data")]
    public Action onSelect;
    public AudioSource questionAudio;

    bool disabled;
	
	public override void Disable()
	{
		disabled = true;
		GetComponent<Button>().interactable = false;
	}
	
	public override void Enable()
	{
		disabled = false;
		GetComponent<Button>().interactable = true;
	}
	
	public void Touch()
	{
		if ( disabled )
		{
			return;
		}
		if ( selected )
		{
			selected = false;
		}
		else
		{
			selected = true;
		}
		SetSelected(selected);
	}
	
	public void SetSelected(bool s)
	{
		if(s){
			ring_point.color = green;
		}else{
			ring_point.color = Color.white;
		}

        if (onSelect != null)
        {
            onSelect();
        }

        // The clip is swapped onto the shared source before it plays, which cuts off any clip
        // already playing there. This happens both when the option is selected and when it is
        // deselected.
        questionAudio.clip = clip;
        questionAudio.Play();
    }
	
	public override void SetNormal()
	{
		background.color = Color.white;
		
		ring_border.color = grey;
		ring_fill.color = Color.white;
		ring_point.color = Color.white;
		
		textOption.color = blue;
		
		symbol_checkmark.gameObject.SetActive(false);
		symbol_equis.gameObject.SetActive(false);
		
		selected = false;
	}
	
	public override void SetCorrect()
	{
		background.color = green;
		
		ring_point.color = green;
		ring_fill.color = green;
		ring_border.color = Color.white;
		
		textOption.color = Color.white;
		
		symbol_checkmark.gameObject.SetActive(true);
		symbol_equis.gameObject.SetActive(false);
	}
	
	public override void SetIncorrect()
	{
		background.color = red;
		
		ring_point.color = red;
		ring_fill.color = red;
		ring_border.color = Color.white;
		
		textOption.color = Color.white;
		
		symbol_equis.gameObject.SetActive(true);
		symbol_checkmark.gameObject.SetActive(false);
	}

	private void OnGUI()
	{
	}
}
