using UnityEngine;

/// <summary>
/// Moves forward at vel units per second.
/// </summary>
public class CMov1 : MonoBehaviour
{
    public float vel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position += this.transform.forward * Time.deltaTime * vel;

    }
}
