/*
 * Drives a clamped spring value X toward a target of 0 or 1 on each physics step, and scales the
 * object to up to 1 + scalling times its starting size.
 */
using UnityEngine;

public class AnimatedScaleHL : MonoBehaviour
{
	public float bumpAmount = 10; // initial velocity
	public float damping = 0.01f;
	public float scalling = 0.3f;
	public float stiffness = 0.1f; // animation speed

	Vector3 startScale;

	float V; //velocity
	float X; //position
	float target;

	void Start()
	{
		startScale = gameObject.transform.localScale;
	}

	public void PushUp()
	{
		target = 1;
	}

	public void PushDown()
	{
		target = 0;
	}

	public void Bump()
	{
		V = bumpAmount;
	}

	void FixedUpdate()
	{
		V *= 1 - damping;
		var accel = V * Time.fixedDeltaTime;
		var x = X + accel;

		x += (target - x) * stiffness;
		x = Mathf.Clamp(x, 0, 1);
		// Velocity is recomputed from the clamped move, so reaching 0 or 1 cancels any further
		// push.
		V = (x - X) / Time.fixedDeltaTime;
		X = x;
		gameObject.transform.localScale = startScale * (1 + X * scalling);
	}

	void Update()
	{
	}
}
