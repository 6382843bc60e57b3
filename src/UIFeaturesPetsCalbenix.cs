/*
 * Component whose Start and Update are both empty, so it has no behaviour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIFeaturesPetsCalbenix : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
