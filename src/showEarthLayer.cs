/*
 * On a click or a ShowEarth call, hides this object and shows EarthLayers, which must be assigned.
 */
using UnityEngine;

public class showEarthLayer : MonoBehaviour
{
    public GameObject EarthLayers;
    public GameObject sightWordsNormal;
    void OnMouseDown()
    {
        ShowEarth();
    }

    public void ShowEarth()
    {
        gameObject.SetActive(false);
        EarthLayers.SetActive(true);
    }

}
