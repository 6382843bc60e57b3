using UnityEngine;

/// <summary>
/// Box counting script, attached to each box, used for animation when it complete the count of animals
/// </summary>
public class NumberBoxCount : Experience
{
	#region VARIABLES

	bool inTop;
	bool showed;
	bool boxFilled;
	bool clicked;
	const float nlifetime = 1f;
	float lifetime;
	float oScale;

	[HideInInspector]
	public Challenge_MAT_NAT_1_Animals_In_Matrix numberScript;
	[HideInInspector]
	public bool counted;

	#endregion
	#region FUNCTIONS

	// Use this for initialization
	void Start()
	{
		// Keep the authored scale as the target size, then hide the box until it gets filled.
		oScale = transform.localScale.x;
		transform.localScale = Vector3.zero;
		this.lifetime = nlifetime;
	}
	
	// Update is called once per frame
	void Update()
	{
		//fill box
		if (gameObject.transform.childCount == 1)
			boxFilled = true;

		// Grows by a tenth of the target size each frame until it passes it, so the box ends
		// slightly larger than the target (up to 10% over) and stays there.
		if(!showed && boxFilled)
		{
			if(transform.localScale.x <= oScale)
			{
				transform.localScale += new Vector3(oScale, oScale, oScale) * 0.1f;
			}
			else
			{
				showed = true;
			}
		}

		// The pulse runs only after the grow-in finishes, so a tap on a hidden box is played
		// later.
		if(clicked && showed)
		{
			// Starting from 1 and subtracting 0.3 per frame, it goes negative on the fourth frame,
			// so the box grows for about four frames before shrinking.
			lifetime -= 1 * 0.3f;

			if (lifetime < 0)
			{
				this.inTop = true;
			}

			if (inTop)
			{
				transform.localScale -= new Vector3(oScale, oScale, oScale) * 0.05f;

				// Shrink stops once it is back at or under the target size and resets for the next
				// tap.
				if (transform.localScale.x <= oScale)
				{
					inTop = false;
					lifetime = nlifetime;
					clicked = false;
				}
			}
			else
			{
				transform.localScale += new Vector3(oScale, oScale, oScale) * 0.05f;
			}
		}
	}

	//OnClick check
	void OnMouseDown()
	{
		clicked = true;

		//if it's last animal, reset and start count again
		if(numberScript.completedCountObjects)
			numberScript.ResetCountObjects();

		if ( !this.counted)
		{
            // The number spoken is the counter value before the increment, so the first tap says
            // the starting counter value.
            this.gameObject.GetComponent<AudioSource>().clip = GetAudioClipTeacherNumber(this.numberScript.counterTouch.ToString());

			this.numberScript.counterTouch ++;
			this.counted = true;
			GameObject particles = (GameObject)Instantiate ((GameObject)Resources.Load ("Prefabs/Challenges/C4/circular_green_check"));
			SetParent (particles, this.gameObject, false);
			AddAudioSources (gameObject, 1);
			// Refresh sounds after adding a source so the mixer setup covers the new one too.
			sounds = GetComponents<AudioSource>();
			SetAudioMixers (sounds, "Experience", "Character");
			numberScript.currentObjectTouched++;
			numberScript.ReviewCountObjects();
		}

		// Plays on every tap, so a box already counted repeats its last number.
		GetComponent<AudioSource>().Play();
	}

	#endregion
}
