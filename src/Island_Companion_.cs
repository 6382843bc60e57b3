/*
 * Defines a behaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class Island_Companion_ : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }

}
