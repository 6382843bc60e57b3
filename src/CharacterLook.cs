/*
 * Turns this transform toward a target about one axis only, with a lag. Once the target stays more
 * than angle degrees off for delay seconds, the transform eases toward it until it is within 0.6
 * degrees. LateUpdate first restores last frame's facing from lax, so the Animator pose does not
 * undo the turn. It then removes any tilt off axis and stores the new facing.
 */
using UnityEngine;

public class CharacterLook : MonoBehaviour {
	public GameObject target;
	public Vector3 axis=new Vector3(0,1,0);
	public Vector3 vec=new Vector3(0,0,1);
	public float angle = 30.0f;
	public float delay = 1.0f;
	
	bool fix=false;
	
	Vector3 lax;
	
	[Range(0.0f,1.0f)]
	public float velocity=0.5f;

	Animator anim;

	
	// Use this for initialization
	void Start () {
		// Projects vec into the plane perpendicular to axis, so facing only measures the turn
		// around axis.
		vec = (vec - axis*Vector3.Dot(axis, vec)).normalized;
		lax = transform.parent.worldToLocalMatrix.MultiplyVector(transform.localToWorldMatrix.MultiplyVector(vec));
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Turns local axis onto world direction dst; amount scales the fraction of the angle applied.
	/// </summary>
	void alignAxis(Vector3 axis,Vector3 dst,float amount = 1.0f) {
		Vector3 rv = transform.worldToLocalMatrix.MultiplyVector(dst).normalized;
		float tv = Mathf.Acos(Mathf.Clamp(Vector3.Dot(rv,axis),-1.0f,1.0f))*180.0f/Mathf.PI;
		transform.Rotate(Vector3.Cross(rv,axis).normalized,-tv*amount);
	}
	
	float tw=0;
	float current_angle= 0;
	

	

	
	void LateUpdate () {
		if(target != null) {
			Vector3 nax = transform.parent.localToWorldMatrix.MultiplyVector(lax);
			alignAxis(vec,nax);
			Vector3 l_axis = transform.localToWorldMatrix.MultiplyVector(axis).normalized;
			Vector3 v = transform.worldToLocalMatrix.MultiplyVector(target.transform.position-transform.position);
			v -= axis*Vector3.Dot(axis,v);
			float l = v.magnitude;
			float weight = 0;
			if( l > 0.2f ) {
				v = v/l;
				float tv = Mathf.Acos(Vector3.Dot(v,vec))*180.0f/Mathf.PI;
				if(fix) {
					
					if(Mathf.Abs(tv)>0.6f) {
						transform.Rotate(Vector3.Cross(v,vec).normalized,-tv*velocity);
						// weight follows the remaining angle: 15 degrees left gives 0.5, and 30 or
						// more gives 1.
						weight = Mathf.Min(1.0f,Mathf.Abs(tv)/30.0f);
					} else {
						fix=false;
						tw = 0;
					}
				} else {
					if(Mathf.Abs(tv)>angle) {
						tw+=Time.deltaTime;
						if(tw>delay){
							fix = true;
						}
					} else {
						tw = 0;
					}
				}
			}
			if(anim) {
				anim.SetLayerWeight(0,weight);
			}
			alignAxis(axis,l_axis);
			lax = transform.parent.worldToLocalMatrix.MultiplyVector(transform.localToWorldMatrix.MultiplyVector(vec));
		}
	}
}
