/*
 * Gives a balloon its physics and its response to a mouse press in the balloons challenge.
 * SetTypeCollider adds a collider chosen by object name, a rigidbody without gravity and a small
 * random sideways force. OnMouseDown reports each accepted press to the challenge. On the first
 * press of a correct balloon it also attaches a checkmark quad sized by the challenge level and
 * may lock further touches. Update then makes a pressed correct balloon swell and shrink back to
 * its starting scale.
 */
using UnityEngine;
/// <summary>
/// Activate an object that represent a balloon, set the correct arangement and type of collider
/// </summary>
public class Balloon : Experience
{

	/// <summary>
	/// Compared against "Normal", "Heart" and "Star" in OnMouseDown to choose how far the checkmark
	/// quad is offset.
	/// </summary>
	public string type;
	public string typeGeneric;
	public BalloonColor color;
	public bool correct;
	/// <summary>
	/// Set after the first correct press so the checkmark is added and reported only once.
	/// </summary>
	public bool touch;

	private bool clicked;
	/// <summary>
	/// Counts down by 0.3 per frame: 1 → 0.7 → 0.4 → 0.1 → -0.2, so the balloon grows for three
	/// frames before it starts shrinking.
	/// </summary>
	private float lifetime = 1;
	private bool inTop;
	private Vector3 originalScale;
	private Challenge_MAT_VIS_1_Balloons challenge;

	const float nlifetime = 1f;
	// Use this for initialization
	void Start()
	{
		// The baseline for both the 5% growth step and the point where shrinking stops, so it must
		// be read before any animation changes the scale.
		originalScale = transform.localScale;

		challenge = GameObject.Find("CanvasChallengeEmptyView").GetComponent<Challenge_MAT_VIS_1_Balloons>();
	}

	// Update is called once per frame
	void Update()
	{
		if (clicked && correct)
		{
			lifetime -= .3f;
			if (lifetime < 0)
			{
				inTop = true;
			}
			if (inTop)
			{
				// With originalScale.x = 1 the scale rises to 1.15, then falls 1.10, 1.05, 1.00,
				// where the x check resets the flags so a later press can pulse again.
				transform.localScale -= new Vector3(originalScale.x, originalScale.y, originalScale.z) * .05f;
				if (transform.localScale.x <= originalScale.x)
				{
					clicked = false;
					inTop = false;
					lifetime = nlifetime;
				}
			}
			else
			{
				transform.localScale += new Vector3(originalScale.x, originalScale.y, originalScale.z) * .05f;
			}
		}
	}
	/// <summary>
	/// Used to get a signal (negative, positive, or neutral) for the random swinging of the balloons
	/// </summary>
	/// <returns>int representing the signal</returns>
	private int GetRandomSignal()
	{
		// The integer overload excludes the upper bound, so 0, 1 and 2 are drawn with equal odds
		// and map to -1, 1 and 0.
		int i = Random.Range(0, 3);
		switch (i)
		{
			case 0:
				return -1;
			case 1:
				return 1;
			case 2:
				return 0;
			default:
				return 0;
		}
	}
	/// <summary>
	/// Sets the movement force of the balloon
	/// </summary>
	public void SetTypeCollider()
	{

		// The shape must match type, because OnMouseDown reads a BoxCollider for "Heart" and a
		// CapsuleCollider for "Normal" and "Star".
		if (gameObject.name.Contains("Heart"))
		{
			gameObject.AddComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
			gameObject.AddComponent<Rigidbody>().useGravity = false;

		}
		else
		{
			gameObject.AddComponent<CapsuleCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
			gameObject.AddComponent<Rigidbody>().useGravity = false;
		}

		gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		// The x force is -0.1, 0.1 or 0, so the balloon drifts left, drifts right or stays put.
		gameObject.AddComponent<ConstantForce>().force = new Vector3(GetRandomSignal() * 0.1f, 0, 0);
	}
		
	void OnMouseDown()
	{
		if (!challenge.DISABLE_TOUCH && !Challenge_MAT_VIS_1_Balloons.playingInstrucction)
		{
			// Set for any accepted press, but Update animates only when correct is also true.
			clicked = true;
			if (!touch && correct)
			{
				GameObject infIsSumado = GameObject.CreatePrimitive(PrimitiveType.Quad);
				SetParent(infIsSumado, gameObject, false);
				// CreatePrimitive gives the quad a MeshCollider; removing it keeps the mark out of
				// physics and mouse hits.
				Destroy(infIsSumado.GetComponent<MeshCollider>());

				float scale=  gameObject.transform.localScale.x;
				// For a balloon of x scale 2 the mark is 1 on level 1, 2 on level 2 and 2.4 on
				// levels 3 and 4; other levels keep 2.
				switch (challenge.level.numLevel)
				{
					case 1:
						scale/= 2;
						break;
					case 2:
						scale/= 1;
						break;
					case 3:
						scale +=  (scale*20)/100;// puts it 20% bigger
						break;
					case 4:
						scale +=  (scale*20)/100;// puts it 20% bigger
						break;
				}
				SetScale(infIsSumado, scale, scale, scale);

				if (type == "Normal")
				{
					SetPosition(infIsSumado, 0, 0, -gameObject.GetComponent<CapsuleCollider>().height / 2.5f);
				}
				else if (type == "Heart")
				{
					SetPosition(infIsSumado, 0, 0, -gameObject.GetComponent<BoxCollider>().size.z / 2);

				}
				else if (type == "Star")
				{
					SetPosition(infIsSumado, 0, 0, -gameObject.GetComponent<CapsuleCollider>().height / 3.5f);
				}

				if (challenge.balloonCheckmark != null)
				{
					infIsSumado.GetComponent<Renderer>().material = challenge.balloonCheckmark;
				}

				touch = true;

				GameObject.Find("Balloons").GetComponent<BalloonsLines>().challenge.BalloonOptionTouched(correct, color.originalName, typeGeneric);
				// Levels 2 and 3 keep accepting touches until OPTION_TOUCH reaches 2, while every
				// other level locks after the first correct balloon.
				if (challenge.level.numLevel == 2 || challenge.level.numLevel == 3)
				{
					if (Challenge_MAT_VIS_1_Balloons.OPTION_TOUCH >= 2)
					{
						challenge.DISABLE_TOUCH = true;
					}
				}
				else
				{
					challenge.DISABLE_TOUCH = true;
				}
			}
			else if (!touch && !correct)
			{
				// A wrong balloon never sets touch, so every press on it is reported again.
				GameObject.Find("Balloons").GetComponent<BalloonsLines>().challenge.BalloonOptionTouched(correct, color.originalName, typeGeneric);
			}
		}
	}
}
