using UnityEngine;

/// <summary>
/// Both methods are empty, so this component does nothing.
/// </summary>
public class EarthExp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
