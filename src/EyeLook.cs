/*
 * Turns an eye toward a target a little each frame. It then pulls the eye back when it points more
 * than angle degrees away from its starting direction, which is kept in parent space in pvec.
 */
using UnityEngine;

public class EyeLook : MonoBehaviour {
	public GameObject target;
	public Vector3 vec=new Vector3(0,0,1);
	public float angle = 30.0f;
	Vector3 pvec;

	public float look_speed = 7.0f;
	float init_look_speed;

	void Start ()
	{
		vec = vec.normalized;
		pvec = transform.parent.worldToLocalMatrix.MultiplyVector(transform.localToWorldMatrix.MultiplyVector(vec));
		init_look_speed = look_speed;
	}
	
	void Update () {
		if(target != null) {
			Vector3 rv = transform.worldToLocalMatrix.MultiplyVector(target.transform.position-transform.position).normalized;
			// ターゲットとの角度差を求める
			float tv = Mathf.Acos(Vector3.Dot(vec,rv));
			if(tv>0) {
				// 到達用ベクトル
				Vector3 axis = Vector3.Cross(vec,rv).normalized;
				
				// look_speed 0 snaps in one frame; otherwise each frame covers deltaTime times
				// look_speed of the gap, about 0.12 at 60 fps with 7.
				transform.Rotate(axis,tv*180/Mathf.PI*(look_speed==0?1:Time.deltaTime * look_speed));
			}
			
			Vector3 lv = transform.worldToLocalMatrix.MultiplyVector(transform.parent.localToWorldMatrix.MultiplyVector(pvec));
			
			// 初期方向との角度差を求める
			tv = Mathf.Acos(Vector3.Dot(lv,vec))*180/Mathf.PI;
			if (Mathf.Abs(tv) > angle)
			{
				// Rotates back only the excess: with angle 30 and 42 degrees off, 12 degrees.
				float angle_y = tv - angle;
				transform.Rotate(Vector3.Cross(lv, vec).normalized, -angle_y);
			}
		}
	}
	
	float ad(float a, float b)
	{
		// Wraps a difference into -180..180: ad(350, 10) gives 340, returned as -20.
		float v = a - b;
		if(v>180)
			v-=360;
		if(v<-180)
			v+=360;
		return v;
	}
	
	Vector3 ad3(Vector3 a, Vector3 b)
	{
		return new Vector3(ad(a.x, b.x), ad(a.y, b.y), ad(a.z, b.z));
	}

	public float GetInitLookSpeed()
	{
		return init_look_speed;
	}

	public void SetTarget(GameObject new_target)
	{
		target = new_target;
	}
}
