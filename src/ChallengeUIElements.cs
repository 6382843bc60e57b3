/*
 * Serializable helpers, set in the inspector, that size UI elements from one base value b times
 * per-element multipliers, so a screen can scale every element from a single measure.
 * ChallengeUIElements has no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUIElements
{
}

[System.Serializable]
public class ChallengeText
{
	public Text text;
	public float multiplier = 1f;
	
	public void Scale(float b, float ratio = 8f, bool boxColAutoAdjust = false)
	{
		// e.g. b of 400, ratio 8 and multiplier 1.5 give a font size of 75.
		text.fontSize = Mathf.RoundToInt( ( b / ratio ) * multiplier);
		
		RectTransform rect = text.GetComponent<RectTransform>();
		
		if(rect != null)
		{
			// The collider is set to 80% of the rect's sizeDelta only when one exists and
			// auto-adjust is asked for.
			if(rect.GetComponent<BoxCollider2D>() != null && boxColAutoAdjust)
				rect.GetComponent<BoxCollider2D>().size = rect.sizeDelta * 0.8f;
		}
	}
	
	public void Scale(float b, bool boxColAutoAdjust)
	{
		Scale(b, 8, boxColAutoAdjust);
	}
}
[System.Serializable]
public class ChallengeRect
{
	public RectTransform rect;
	public Vector2 multiplier;
	
	public void Scale(float b, bool boxColAutoAdjust = false, float sizeMultCollider = 0.8f)
	{
		// Multiplying by Vector2.one leaves the multiplier as is, so e.g. (0.5, 0.25) with b of
		// 200 gives a size of (100, 50).
		rect.sizeDelta = Vector2.one * multiplier * b;
		
		if(rect.GetComponent<BoxCollider2D>() != null && boxColAutoAdjust)
			rect.GetComponent<BoxCollider2D>().size = rect.sizeDelta * sizeMultCollider;
	}
}

[System.Serializable]
public class ChallengeGridLayoutGroup
{
	public GridLayoutGroup layout;
	public Vector2 cellsizeMultiplier;
	public Vector2 spacingMultiplier;
	
	public void Scale(float b)
	{
		// Cell size and spacing both scale with b, so the grid keeps its proportions at any base
		// size.
		layout.cellSize = Vector2.one * cellsizeMultiplier * b;
		layout.spacing = Vector2.one * spacingMultiplier * b;
	}
}

[System.Serializable]
public class ChallengeVerticalLayoutGroup
{
	public VerticalLayoutGroup layout;
	public float spacingMultiplier;
	
	public void Scale(float b)
	{
		layout.spacing = spacingMultiplier * b;
	}
}

[System.Serializable]
public class ChallengeHorizontalLayoutGroup
{
	public HorizontalLayoutGroup layout;
	public float spacingMultiplier;
	
	public void Scale(float b)
	{
		layout.spacing = spacingMultiplier * b;
	}
}
