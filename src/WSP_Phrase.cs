/*
 * An empty component whose Start and Update have no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class WSP_Phrase : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
