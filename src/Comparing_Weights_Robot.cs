/*
 * Animates a weighing robot's tube and dial. SetWeightTo or Reset stores a start and target, sets
 * the challenge's shared scaling flag and zeroes t. Update then interpolates both while that flag
 * is set, showing the weight eyes. When t reaches 1 it stops sounds, relaxes the eyes and clears
 * the flag. A weighing then reports WeightCompleted, while a reset only clears isReset.
 */
using UnityEngine;

public class Comparing_Weights_Robot : MonoBehaviour
{
	public ParticleSystem bubbleExplosion;

	public GameObject eyeRelaxed;

	public GameObject eyeWeight;

	public Transform dial;

	public Transform tube;

	public GameObject colliderGameObject;

	public int value;

	private float lastRotationValue;

	private float t;

	/// <summary>
	/// positionMin is the tube height for zero weight and positionMax for maxValue, with other
	/// weights in between.
	/// </summary>
	private float positionMin = -0.9387687f;

	private float positionMax = -2.71f;

	private float yPos;

	private float yStartPos;

	private int maxValue = 12;

	private float scaleSpeed = 0.2f;

	private float startDelay;

	private bool isReset;

	private Animator m_animator;

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	private void Start()
	{
		SetEyeRelaxed();
	}

	public void Update()
	{
		// Holds still while startDelay is in the future, which SetWeightTo sets one second ahead.
		if (Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling && !(startDelay > Time.time))
		{
			float tubeY = Mathf.Lerp(yStartPos, yPos, t);
			// For example, value 6 gives 6*100/12/100 = 0.5, so the dial heads for 180 degrees. A
			// reset aims for 0.
			float weightFraction = (float)(isReset ? 0 : this.value) * 100f / maxValue / 100f;
			float dialAngle = Mathf.Lerp(lastRotationValue, weightFraction * 360f, t);
			if (t < 1f)
			{
				SetEyeWeight();
				// At scaleSpeed 0.2, a weighing takes about five seconds and a reset, ten times
				// faster, about half a second.
				if (isReset)
				{
					t += Time.deltaTime * scaleSpeed * 10f;
				}
				else
				{
					Challenge_MAT_VIS_Comparing_Weights_1.instance.PlaySoundScale("scale_down");
					t += Time.deltaTime * scaleSpeed;
				}
			}
			else
			{
				Challenge_MAT_VIS_Comparing_Weights_1.instance.StopAllSounds();
				SetEyeRelaxed();
				t = 1f;
				Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling = false;
				if (!isReset)
				{
					Debug.Log("Very Good, Next Step");
					Challenge_MAT_VIS_Comparing_Weights_1.instance.WeightCompleted();
				}
				else
				{
					isReset = false;
				}
			}
			tube.localPosition = new Vector3(tube.localPosition.x, tubeY, tube.localPosition.z);
			dial.localRotation = Quaternion.Euler(0f, 0f, dialAngle);
		}
	}

	public void Reset()
	{
		isReset = true;
		yStartPos = tube.localPosition.y;
		yPos = positionMin;
		// A reset turns the dial back from its current world z angle, while SetWeightTo always
		// starts it from 0.
		lastRotationValue = dial.eulerAngles.z;
		Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling = true;
		t = 0f;
	}

	public void SetWeightTo(int _value)
	{
		startDelay = Time.time + 1f;
		bubbleExplosion.Play();
		value = _value;
		yStartPos = tube.localPosition.y;
		float weightFraction = (float)value * 100f / maxValue / 100f;
		// A fraction of 0.5 puts the target height about midway, near -1.82.
		yPos = Mathf.Lerp(positionMin, positionMax, weightFraction);
		lastRotationValue = 0f;
		Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling = true;
		t = 0f;
	}

	private void SetEyeWeight()
	{
		eyeRelaxed.SetActive(value: false);
		eyeWeight.SetActive(value: true);
		m_animator.SetBool("weight", value: true);
	}

	private void SetEyeRelaxed()
	{
		eyeWeight.SetActive(value: false);
		eyeRelaxed.SetActive(value: true);
		m_animator.SetBool("weight", value: false);
	}
}
