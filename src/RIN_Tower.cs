/*
 * Tracks how full a tower is as rings land on it. Awake gathers the renderers under
 * tower_segments; their count becomes towerNumber. Each HIT-tagged trigger turns the collider off,
 * calls AddRing, and colours the current segment over about half a second. When the colouring
 * ends, the collider comes back and the next segment is up. After the last segment, the collider
 * stays off, the number grows threefold and turns red, and the number sound plays. Restore undoes
 * all of this for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorriRex;

public class RIN_Tower : MonoBehaviour 
{
	[HideInInspector]
	public int towerNumber;
    private List<MeshRenderer> segments = new List<MeshRenderer>();
	private List<Color> originalSegmentColors = new List<Color>();
	private BoxCollider boxCollider;
    private int currentSegment;
	[HideInInspector]
	public Transform numberTransform;
    [HideInInspector]
    public Transform numberTransform2;
    private int segmentToShine;

	void Awake()
	{
		this.boxCollider = GetComponent<BoxCollider> ();
		foreach (Transform child in transform) 
		{
			if (child.name == "tower_segments") 
			{
				foreach (Transform child2 in child) 
				{
					MeshRenderer meshRenderer = child2.GetComponent<MeshRenderer> ();
					this.segments.Add (meshRenderer);
					this.originalSegmentColors.Add (meshRenderer.material.color);
				}

				// One segment per child, so a tower with 3 segment children needs 3 hits.
				this.towerNumber = child.childCount ;
			}
			else if (child.name == "number")
			{
				this.numberTransform = child;
			}
            else if (child.name == "number_2")
            {
                this.numberTransform2 = child;
            }

        }
	}

	public void Restore()
	{
		this.numberTransform.localScale = Vector3.one;

        if (numberTransform2 != null)
        {
            // Restore returns the numbers to their resting sizes after the 3× completion tween.
            this.numberTransform2.localScale = Vector3.one / 2f;
        }

        this.currentSegment = 0;
		this.boxCollider.enabled = true;
		for (int index = 0; index < this.segments.Count; index++) 
		{
			this.segments [index].material.color = this.originalSegmentColors [index];
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("HIT")) 
		{
			Hit ();
		}
	}

	private void Hit()
	{
		// Turning the collider off makes a ring count once; Shine turns it back on.
		this.boxCollider.enabled = false;
		Challenge_MAT_VIS_1_Rings.instance.AddRing ();

		this.segmentToShine = currentSegment;
		// Stopping first keeps just one Shine running.
		StopCoroutine("Shine");
		StartCoroutine("Shine");
	}

	private IEnumerator Shine()
	{
		float colorTime = 0;
		while (colorTime < 1) 
		{
			Color color = Color.Lerp (Color.white, Challenge_MAT_VIS_1_Rings.instance.towerSegmentCompleteColor, colorTime);
			this.segments[this.segmentToShine].material.color = color;
            // Advancing by 2 per second fills the colour in about 0.5 s, roughly 30 frames at 60
            // fps.
            colorTime += Time.deltaTime * 2;
			yield return null;
		}
		
		this.boxCollider.enabled = true;
		
		// With 3 segments, the first two hits move on to indexes 1 and 2, and the third hit
		// finishes the tower.
		if (this.currentSegment < this.segments.Count - 1) 
		{
			this.currentSegment ++;
		} 
		else 
		{
			// Stays off, so a finished tower counts no more rings until Restore.
			this.boxCollider.enabled = false;

			float tempScale = 3f;
			float tempTime = 0.4f;

			if (this.numberTransform != null)
			{
				LeanTween.scale (this.numberTransform.gameObject, Vector3.one * tempScale, tempTime).setEaseOutSine ();
                this.numberTransform.GetComponent<MeshRenderer>().material.color = UIViewsController.instance.GetColorPleIQ("red");
            }
            if (this.numberTransform2 != null)
            {
                LeanTween.scale(this.numberTransform2.gameObject, Vector3.one * tempScale, tempTime).setEaseOutSine();
                this.numberTransform2.GetComponent<MeshRenderer>().material.color = UIViewsController.instance.GetColorPleIQ("red");
            }

            Challenge_MAT_VIS_1_Rings.instance.PlayNumberSound (this.towerNumber);
		}
	}
}
