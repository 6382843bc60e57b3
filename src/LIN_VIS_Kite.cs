/*
 * Animates one kite in a 3D scene: a drifting body tethered by a line to a hand transform, with a
 * tail of segments that trail behind it joined by ribbon lines. Awake detaches and colours the
 * tail and picks a body material. Set must supply the hand, start position and scale factor, since
 * FixedUpdate does nothing until the hand is set and all offsets multiply by the scale. Start
 * begins a self-repeating MoveRandom tween chain, which Fly interrupts and resumes. A touch
 * reports to LIN_VIS_Medial_Consonant_Exp_1.instance and starts a colour flash.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LIN_VIS_Kite : MonoBehaviour
{
	public SylWord word;

	public Color32[] kiteColors;
	public Material[] kiteMaterials;
	public Transform kite;
	public Transform tail;
	public MeshRenderer kiteImage;

	public bool isCorrect;

	public Texture checkmarkTexture;

	Vector3 offsetTails = new Vector3(0, 0, 0.3f);
	Vector3 offsetKite = new Vector3(0, 0, 15.1f);

	private float heightRandom;

	List<LineRenderer> ribbonThreads = new List<LineRenderer>();
	private float threadSmooth = 0.08f;
	private int indexColor;

	MeshRenderer mrbody;
	LineRenderer m_lineRenderer;

	Transform companionHand;
	Vector3 kiteInitialPosition;

	Color initialColor;
	/// <summary>
	/// Both sit at 1 when idle; a touch resets one to 0 and FixedUpdate raises it, driving the
	/// colour lerp.
	/// </summary>
	private float touchedWrong = 1;
	private float touchedCorrect = 1;

	private ParticleSystem m_particleSystem;

	/// <summary>
	/// Zero until Set runs; every random offset, height and scale multiplies by it.
	/// </summary>
	private int worldScaleFactorAR;

	public bool interactable;

	void Awake()
	{
		m_lineRenderer = GetComponent<LineRenderer>();

		m_particleSystem = GetComponent<ParticleSystem>();

		m_lineRenderer.positionCount = 2;
		m_lineRenderer.startWidth = 0.5f;
		m_lineRenderer.endWidth = 0.5f;

		// The integer Random.Range excludes the max, so the starting colour is 0..Length-2; later
		// segments wrap back to 0 after the last.
		indexColor = Random.Range(0, kiteColors.Length-1);

		// Unparented so the tail does not move rigidly with the kite; FixedUpdate drags it
		// instead.
		tail.SetParent(null);
		int counter = 1;
		foreach (Transform child in tail)
		{
			child.position = offsetKite * counter;

			var lr = child.GetComponent<LineRenderer>();
			if (lr != null)
			{
				child.GetComponentInChildren<MeshRenderer>().material.color = kiteColors[indexColor];
				lr.enabled = false;
				// FixedUpdate reads ribbonThreads[i - 1] for child i, so each child after the
				// first needs a LineRenderer for the indexes to line up.
				ribbonThreads.Add(lr);
				lr.startWidth = 0.5f;
				lr.endWidth = 0.5f;
				if (indexColor < kiteColors.Length-1)
				{
					indexColor++;
				}
				else
				{
					indexColor = 0;
				}
			}
			counter++;
		}

		mrbody = kite.GetComponent<MeshRenderer>();
		mrbody.material = kiteMaterials[Random.Range(0, kiteMaterials.Length)];
	}

	void Start()
	{
		MoveRandom();
	}

	void FixedUpdate()
	{
		if (companionHand)
		{

			if (tail)
			{
				// The first segment is pinned at offsetKite from the kite; each later one moves 8%
				// per step toward the previous segment plus offsetTails and turns toward the kite
				// on the horizontal plane.
				tail.GetChild(0).transform.position = transform.position + offsetKite;
				for (int i = 1; i < tail.childCount; i++)
				{
					Transform childI = tail.GetChild(i).transform;
					childI.position = Vector3.Lerp(tail.GetChild(i).transform.position, tail.GetChild(i - 1).transform.position + offsetTails, threadSmooth);
					Vector3 posLook =  transform.position;
					posLook.y = childI.position.y;
					childI.LookAt( posLook );
					ribbonThreads[i - 1].enabled = true;
					ribbonThreads[i - 1].SetPosition(0, childI.position);
					ribbonThreads[i - 1].SetPosition(1, tail.GetChild(i - 1).transform.position);
				}
			}

			if (m_lineRenderer.enabled)
			{
				m_lineRenderer.SetPosition(0, companionHand.position);
				m_lineRenderer.SetPosition(1, transform.position);
			}

			// Change materials
			if (touchedWrong < 1)
			{
				// A red flash fades back over about one second; a yellow flash for a correct touch
				// runs at half rate, about two seconds.
				kiteImage.material.color = Color.Lerp(Color.red, Color.white, touchedWrong);
				mrbody.material.color = Color.Lerp(Color.red, initialColor, touchedWrong);
				touchedWrong += Time.deltaTime;
			}
			else if (touchedCorrect < 1)
			{
				mrbody.material.color = Color.Lerp(Color.yellow, initialColor, touchedCorrect);
				touchedCorrect += Time.deltaTime * 0.5f;
			}
			else
			{
				kiteImage.material.color = Color.white;
				mrbody.material.color = initialColor;
			}
		}
	}

	#region ANIMATIONS
	void MoveRandom()
	{
		// Example: scale 1 and multiplier 2 give heightRandom 8, so targets are 32 above the start
		// and within ±2 sideways, reached in 2 or 3 s.
		Vector3 pos = kiteInitialPosition + new Vector3(Random.Range(-2f * worldScaleFactorAR, 2f * worldScaleFactorAR), heightRandom * 4, Random.Range(-2f * worldScaleFactorAR, 2f * worldScaleFactorAR));
		int random = Random.Range(2, 4);
		LeanTween.move(gameObject, pos, random).setOnComplete(MoveRandom).setEaseInOutSine();
	}

	/// <summary>
	/// Pauses the drift; a positive height plays particles, and a non-positive one lowers the drift
	/// base only while it is over 3 scaled units above the hand. FlyComplete resumes drifting.
	/// </summary>
	public void Fly(float height, float time)
	{
		height *= worldScaleFactorAR;
		LeanTween.pause(gameObject);

		if (height > 0.0f)
		{
			m_particleSystem.Play();
		}
		else if ((kiteInitialPosition.y * worldScaleFactorAR) > (companionHand.position.y * worldScaleFactorAR) + (3 * worldScaleFactorAR))
		{
			kiteInitialPosition += Vector3.up * height;
		}
		
		LeanTween.move(gameObject, transform.position + Vector3.up * height, time).setOnComplete(FlyComplete);
	}

	void FlyComplete()
	{
		MoveRandom();
	}

	/// <summary>
	/// Hides the tether, sends the kite to a far diagonal point on a random side while shrinking it
	/// to zero, and destroys the tail.
	/// </summary>
	public void FlyAway()
	{
		m_lineRenderer.enabled = false;
		int lado = (Random.Range(0, 100) > 50) ? 1 : -1;
		Vector3 pos = Vector3.one * Random.Range(20, 40) * lado * worldScaleFactorAR;
		LeanTween.move(gameObject, pos, 5).setEaseInOutSine();
		LeanTween.scale(gameObject, Vector3.zero, 2);
		Destroy(tail.gameObject);
	}

	public void DestroyKite()
	{
		// Clearing the hand stops all FixedUpdate work; the kite and tail are deactivated, not
		// destroyed.
		companionHand = null;
		if (tail != null)
		{
			tail.gameObject.SetActive(false);
		}
		if (gameObject != null)
		{
			gameObject.SetActive(false);
		}
	}
	#endregion

	public void Set(SylWord sw, Vector3 pos, Transform hand, Texture tex, bool correct, int randomHeightMultiplier)
	{
		word = sw;
		transform.name = "Kite_" + tex.name;

		companionHand = hand;
		kiteInitialPosition = pos;

		kiteImage.material.mainTexture = tex;
		isCorrect = correct;
		interactable = true;

		// Captured after Awake's random material, so the flashes fade back to that colour.
		initialColor = mrbody.material.color;

		worldScaleFactorAR = LIN_VIS_Medial_Consonant_Exp_1.instance.scaleFactor;
		transform.localScale = Vector3.one * worldScaleFactorAR * 3;
		heightRandom = randomHeightMultiplier * 4;

		foreach(Transform tailCube in tail)
		{
			tailCube.localScale = Vector3.one * worldScaleFactorAR;
		}
	}

	/// <summary>
	/// Unity calls this only for objects with a Collider; interactable is not cleared here.
	/// </summary>
	public void OnMouseDown()
	{
		if (!interactable)
		{
			return;
		}

		if (isCorrect)
		{
			touchedCorrect = 0;
			kiteImage.material.mainTexture = checkmarkTexture;
			LIN_VIS_Medial_Consonant_Exp_1.instance.OnTouchCorrect();
		}
		else
		{
			touchedWrong = 0;
			LIN_VIS_Medial_Consonant_Exp_1.instance.OnTouchWrong(this);
		}
	}
}
