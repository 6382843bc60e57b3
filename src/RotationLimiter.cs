using UnityEngine;

public class RotationLimiter : MonoBehaviour
{
	public float rotationLimiter = 0.8f;

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
    {
		// Compares the raw quaternion y component, not an angle; e.g. 0.8 is about 106 degrees
		// around Y only when x and z are zero.
		if (this.transform.rotation.y < this.rotationLimiter)
        {
			Quaternion q = this.transform.rotation;
			q.y = this.rotationLimiter;
			q.Normalize();
			this.transform.rotation = q;
        }
	}
}
