/*
 * An empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class Rainbow_Experience : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
