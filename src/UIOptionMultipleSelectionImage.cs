/*
 * Image answer for a multiple-selection question. A touch toggles selected, recolours the circle
 * and notifies onSelect, while SetNormal, SetCorrect and SetIncorrect repaint it for the unmarked,
 * right and wrong states. Disable sets a flag and also makes the Button non-interactive, so
 * touches are blocked both ways.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIOptionMultipleSelectionImage : UIOptionMultipleSelection
{
	public Image image;
	
	[Header("Circles")]
	public Image circleSelected;

	[Header("Background")]
	public Image background;
	
	[Header("Signals")]
	public Image symbol_checkmark;
	public Image symbol_equis;
	
	[Header("Colours")]
	public Color green;
	public Color red;
	public Color grey;
	

	bool disabled;
	
	internal Action onSelect;
	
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
		// The circle is green when selected and grey otherwise. onSelect runs after the recolour,
		// so when the call comes from Touch, listeners already see the updated selected flag.
		if(s){
			circleSelected.color = green;
		}else{
			circleSelected.color = grey;
		}
		
		if (onSelect != null)
		{
			onSelect();
		}
	}
	
	public override void SetNormal()
	{
		background.color = Color.white;
		
		circleSelected.color = grey;
		
		symbol_checkmark.gameObject.SetActive(false);
		symbol_equis.gameObject.SetActive(false);
		
		selected = false;
	}
	
	public override void SetCorrect()
	{
		background.color = green;
		
		circleSelected.color = green;
		
		symbol_checkmark.gameObject.SetActive(true);
		symbol_equis.gameObject.SetActive(false);
	}
	
	public override void SetIncorrect()
	{
		background.color = red;
		
		circleSelected.color = red;
		
		symbol_equis.gameObject.SetActive(true);
		symbol_checkmark.gameObject.SetActive(false);
	}
}
