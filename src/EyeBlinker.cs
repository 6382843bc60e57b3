/*
 * Shrinks the eye transforms to zero and back to their recorded scale, repeating after random
 * waits drawn from blinkTimeRange.
 */
using UnityEngine;

public class EyeBlinker : MonoBehaviour
{

	public Vector2 blinkTimeRange = new Vector2(1.5F, 2.3f);
	public float blinkSpeed = 1f;
	public Transform[] eyes;

	private Vector3[] iniscl;
	private float timeToBink;
	private float blink;

	void Start()
	{
		iniscl = new Vector3[eyes.Length];
		for (int i = 0; i < eyes.Length; i++)
		{
			iniscl[i] = eyes[i].localScale;
		}

		timeToBink = Random.Range(blinkTimeRange.x, blinkTimeRange.y);
	}

	void Update()
	{
		if (blink > 0F)
		{
			blink = Mathf.Max(0f, blink - Time.deltaTime * blinkSpeed);
			// Blink runs from 1 to 0, so |2*blink-1| goes 1, 0, 1; blink 0.75 scales by 0.5.
			float nb = blink * 2F - 1F;
			nb = Mathf.Abs(nb);

			for (int i = 0; i < eyes.Length; i++)
			{
				eyes[i].localScale = iniscl[i] * nb;
			}
		}
		else
		{
			timeToBink -= Time.deltaTime;
			if (timeToBink < 0F)
			{
				// The wait countdown pauses while blink is above 0.
				blink = 1F;
				timeToBink = Random.Range(blinkTimeRange.x, blinkTimeRange.y);
			}
		}
	}
	}
