/*
 * Puffs smoke from the chimney on each click and plays the chimney environment sound. A template
 * particle object is found by name. Each click clones the template under this object, plays it and
 * removes the clone four seconds later, so rapid clicks give overlapping puffs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chimney : Experience
{
    GameObject cloud;
    private void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        cloud = GameObject.Find("cloud_chimney_touch");
        SetAudioEnvironmenByClip(gameObject, soundsHandler.GetSound("chimney_environment"));
    }
    private void OnMouseDown()
    {
        // GameObject.Find only sees active objects in the scene. If Start found nothing, the
        // template is looked up among this object's direct children instead.
        if (cloud == null)
        {
            cloud = gameObject.transform.Find("cloud_chimney_touch").gameObject;
        }
        CreateCloud();
    }
    private void CreateCloud()
    {
        GameObject instantiateCloud = Instantiate(cloud, gameObject.transform);
        instantiateCloud.GetComponent<ParticleSystem>().Play();
        StartCoroutine(DestroyCloud(instantiateCloud));
    }
    private IEnumerator DestroyCloud(GameObject gc)
    {
        yield return new WaitForSeconds(4);
        Destroy(gc);
    }
}
