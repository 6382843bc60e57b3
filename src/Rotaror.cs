using UnityEngine;

public class Rotaror : MonoBehaviour
{

    public Vector3 rv;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // rv is in degrees per second about local axes, so the speed does not depend on frame
        // rate.
        transform.Rotate(rv * Time.deltaTime, Space.Self);
    }
}
