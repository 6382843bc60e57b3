using UnityEngine;

/// <summary>
/// Moves the object right and up at a steady speed in its own local axes, in units per second.
/// </summary>
public class cameraMovement : MonoBehaviour
{
    public float XSpeed = 10f; //Straight forward
    public float YSpeed = 5f; // Up and down
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Straight forward
        transform.Translate(Vector3.right * XSpeed * Time.deltaTime);
        //Up and down
        transform.Translate(Vector3.up * YSpeed * Time.deltaTime);
    }
}
