/*
 * Orients the object from compass and accelerometer readings, relative to the pose taken at start.
 */
using UnityEngine;

public class Gyro : MonoBehaviour {
    private Vector3 m_vec;
    private Vector3 a_vec;
    private Quaternion q0;

    void Reset()
    {
        m_vec = Input.compass.rawVector.normalized;
        a_vec = Input.acceleration.normalized;
        // Reset stores the inverse of the starting orientation, so q0 * qm is the identity while
        // the device is held as it was at Reset.
        q0 = Quaternion.Inverse(Quaternion.LookRotation(a_vec, m_vec));
    }

    void Start()
    {
        Input.compass.enabled = true;
        Reset();
    }

    // Update is called once per frame
    void Update () {
        
        Vector3 m_vec0 = Input.compass.rawVector.normalized;
        Quaternion qm = Quaternion.LookRotation(Input.acceleration.normalized, m_vec0);
        transform.rotation = q0 * qm;

        
	}
}
