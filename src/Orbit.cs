using UnityEngine;

/// <summary>
/// This has no behaviour of its own.
/// </summary>
public class Orbit : MonoBehaviour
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
