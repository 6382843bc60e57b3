/*
 * Unity component whose Start and Update hooks run no logic.
 */
using UnityEngine;

public class Arrow2D : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
