/*
 * Clicking hides this object and activates EarthNormal in its place.
 */
using UnityEngine;

public class hideEarthLayer : MonoBehaviour
{
    public GameObject EarthNormal;
    void OnMouseDown() {
        this.gameObject.SetActive(false);
        EarthNormal.SetActive(true);
    }
    
}
