using UnityEngine;

public class RotationIdentity : MonoBehaviour
{
    private Transform t;
    public bool update = true;

	// Use this for initialization
	void Start ()
    {
        t = transform;
        t.rotation = Quaternion.identity;
        // With update false the component fixes the rotation once and then stops running.
        enabled = update;
    }
	
	// Update is called once per frame
	void Update () {
		 t.rotation = Quaternion.identity;
	}
}
