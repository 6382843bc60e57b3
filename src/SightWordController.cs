/*
 * Shows a sight-word bubble joined to this object by a line. Once SightWordSwitcher.SWBoolChecker
 * is set and no challenge is running, Update starts SightWordInstancer whenever SWCreated is true.
 * The instancer clones a bubble, a dot and a line from the preprocessed SightWordElements and
 * fills in the word from DataController. On each later frame Update redraws the line to an end
 * point chosen by SetOrientationSW, moves the bubble there and reloads the text when the app
 * language changes.
 */
using UnityEngine;
using System.Collections;

public class SightWordController : Experience
{
	[HideInInspector]
	public bool SightWordGlobalBool, SWCreated = true;

	float lineWidth = 0.5f;
	float lineLength = 20;


	LineRenderer lineRenderer;

	public bool switchOrientation;
	public bool switchOrientationY;
	public bool doubleLineLength;

	float newParentScale;

	Vector3 lineEndPos;

	int wordIndex;

	public SightWordSelectorES SightWordES;

	Transform sightWordBubble, sightWordText;

	[Header("INDICATORS")]

	public string wordSelected;

	string idWorld;

	GameObject sightWordElements;
	GameObject sightWordDotPrefab;
	GameObject sightWordBubblePrefab;
	GameObject sightWordLinePrefab;


	string lastLang;

	void Start()
	{
		// This is the only place sightWordElements is looked up; it stays null if
		// ObjectsPreprocessed or its SightWordElements child is missing.
		if (!ChallengeController.instance.challengeInitiated)
		{
			var objPrep = GameObject.Find("ObjectsPreprocessed");
			if (objPrep != null)
			{
				var sw = objPrep.transform.Find("SightWordElements");
				if (sw != null)
				{
					sightWordElements = sw.gameObject;
				}
			}

		}


		// Records the language in use at Start, so the check in Update only reacts to a later
		// change.
		if (string.IsNullOrEmpty(lastLang))
		{
			lastLang = WelveLorInfo.instance.LANGUAGE_APP;
		}
	}

	void Update()
	{
		if (SightWordSwitcher.SWBoolChecker && !ChallengeController.instance.challengeInitiated)
		{
			if (SWCreated)
			{
				SWCreated = false;
				// StartCoroutine runs the instancer at once up to its first yield, which comes
				// after all setup, so lineRenderer and sightWordText are already assigned when the
				// next lines use them.
				StartCoroutine(SightWordInstancer());
			}
			lineRenderer.SetPosition(0, gameObject.transform.position);

			// SetOrientationSW keeps this up-left end point only when switchOrientation is true
			// and switchOrientationY is false; for example, at the origin with length 20 it is
			// (-20, 20, 0).
			lineEndPos = new Vector3(gameObject.transform.position.x - lineLength,gameObject.transform.position.y + lineLength, gameObject.transform.position.z + 0);

			SetOrientationSW();

			if (lastLang != WelveLorInfo.instance.LANGUAGE_APP)
			{
				sightWordText.GetComponent<TextMesh>().text = DataController.instance.GetTextSightWord(idWorld);
				lastLang = WelveLorInfo.instance.LANGUAGE_APP;
			}
		}
	}


	public IEnumerator SightWordInstancer()
	{
		// Depends on child order: 0 is the bubble, 1 the dot and 2 the line.
		sightWordBubblePrefab = Instantiate(sightWordElements.transform.GetChild(0).gameObject) as GameObject;
		sightWordDotPrefab = Instantiate(sightWordElements.transform.GetChild(1).gameObject) as GameObject;
		sightWordLinePrefab = Instantiate(sightWordElements.transform.GetChild(2).gameObject) as GameObject;

		sightWordBubblePrefab.tag = "SightWord";
		sightWordDotPrefab.tag = "SightWord";
		sightWordLinePrefab.tag = "SightWord";

		// Parenting keeps world scale, so the parent is set to scale 1 while the clones are
		// attached; raising it to 50 afterwards makes them 50 times larger.
		newParentScale = 1f;
		gameObject.transform.localScale = new Vector3(newParentScale, newParentScale, newParentScale);

		sightWordDotPrefab.transform.parent = gameObject.transform;
		sightWordDotPrefab.transform.position = gameObject.transform.position;
	
		sightWordLinePrefab.transform.parent = gameObject.transform;
		sightWordLinePrefab.transform.position = gameObject.transform.position;

		sightWordBubblePrefab.transform.parent = gameObject.transform;
		newParentScale = 50f;
		gameObject.transform.localScale = new Vector3(newParentScale, newParentScale, newParentScale);


		lineRenderer = sightWordLinePrefab.GetComponent<LineRenderer>();
		lineRenderer.SetWidth(lineWidth, lineWidth);

		// Instantiate appends "(Clone)", so this finds the bubble only if the source child is
		// named SightWordBubble.
		Transform bubbleGroup = gameObject.transform.Find("SightWordBubble(Clone)");

		sightWordBubble = bubbleGroup.transform.Find("SightWordBubbleContainer");


		sightWordText = sightWordBubble.transform.Find("SightWordText");

		// Under IsMXCX, purple and pink switch to variant ids; every other case uses the enum
		// name.
		if (SightWordES.ToString() == "purple" && DataController.instance.IsMXCX())
		{
			idWorld = "purple_cx";
		}
		else if (SightWordES.ToString() == "pink" && DataController.instance.IsMXCX())
		{
			idWorld = "pink_mx";
		}
		else
		{
			idWorld = SightWordES.ToString();
		}

		wordSelected = DataController.instance.GetTextSightWord(idWorld);

		wordIndex = (int)SightWordES;
	


		sightWordBubble.GetComponent<SightWordBubble>().idWord = idWorld;

		sightWordText.GetComponent<TextMesh>().text = wordSelected;
		
			yield return new WaitForSeconds(0f);
	}

	public void SetOrientationSW()
	{


		if (doubleLineLength)
		{
			// Nothing sets the length back to 20, so it stays 40 even if the flag is cleared
			// later.
			lineLength = 40;

		}

		// Covers three quadrants: no flags gives +x +y, switchOrientationY alone gives +x -y, and
		// both flags give -x -y.
		if (!switchOrientation)
		{
			lineEndPos = new Vector3(gameObject.transform.position.x + lineLength, gameObject.transform.position.y + lineLength, gameObject.transform.position.z + 0);
		}

		if (switchOrientationY)
		{
			if (switchOrientation)
			{
				lineEndPos = new Vector3(gameObject.transform.position.x - lineLength, gameObject.transform.position.y - lineLength, gameObject.transform.position.z + 0);
			}
			else
			{
				lineEndPos = new Vector3(gameObject.transform.position.x + lineLength, gameObject.transform.position.y - lineLength, gameObject.transform.position.z + 0);
			}
		}


		lineRenderer.SetPosition(1, lineEndPos);

		// The bubble sits on the line's far end, which moves with this object every frame.
		sightWordBubble.transform.position = lineEndPos;
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(0, 1, 0, 0.5f);
		Gizmos.DrawSphere(transform.position, 0.02f);
	}

	/// <summary>
	/// Passing true makes the next qualifying Update build a new set of elements.
	/// </summary>
	public void SWInstancerCheckerModifier(bool swcBool)
	{
		SWCreated = swcBool;
	}

}
