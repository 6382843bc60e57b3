/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class SunParticles : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }
}
