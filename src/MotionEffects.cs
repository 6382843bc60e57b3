using UnityEngine;

/// <summary>
/// Motion effects based on spring: refer to: http://www.unitygems.com/2d-spring-player/
/// </summary>
public static class MotionEffects
{
	/// <summary>
	/// Velocity carries between calls by ref, so each moving object needs its own. With drag 0.6
	/// and strength 0.15 the motion settles without long oscillation.
	/// </summary>
	public static Vector3 LerpSpring(this Vector3 currentPos, Vector3 targetPos, ref Vector3 velocity, float drag = 0.6f, float strength = 0.15f)
	{
		Vector3 delta = targetPos - currentPos; 	//Find the difference between the two positions
		delta *= strength; 							//Timestep
		velocity *= drag; 							//Retain speed then apply drag also
		velocity += delta; 							//Add the difference between targetPos and currentPos
		currentPos += velocity; 					//Apply this delta to the position

		return currentPos;
	}
}
