using UnityEngine;

/// <summary>
/// Color behaviour for this level.
/// </summary>
public class Colors : MonoBehaviour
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
