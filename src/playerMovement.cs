using UnityEngine;


/// <summary>
/// While dragged, spins the Rigidbody about its up axis with ForceMultiplier each drag event.
/// </summary>
public class playerMovement : MonoBehaviour
{
    public float ForceMultiplier = 1000f;

    //variables
    GameObject MainPlayer;

    // Use this for initialization
    void Start()
    {
        MainPlayer = gameObject;
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDrag()
    {
        MainPlayer.GetComponent<Rigidbody>().AddTorque(transform.up * ForceMultiplier);
    }
}
