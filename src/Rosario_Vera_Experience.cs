using UnityEngine;

/// <summary>
/// No behaviour. Both Unity callbacks are empty.
/// </summary>
public class Rosario_Vera_Experience : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
