/*
 * Puffs a particle cloud and plays one of four poof sounds, cloud_poof_0 to cloud_poof_3, on each
 * click. The template is looked up by name in Start, and again among direct children if that
 * failed. Each click clones the template under this object and destroys the clone after four
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : Experience
{
    private GameObject cloud;

    private void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        cloud = GameObject.Find("clouds_sphere_touch");

    }
    private void OnMouseDown()
    {
        if (cloud == null)
        {
            cloud = gameObject.transform.Find("clouds_sphere_touch").gameObject;
        }
        CreateCloud();
        Play("cloud_poof_" + Random.Range(0, 4));
    }
    private void CreateCloud()
    {
        GameObject instantiateCloud = Instantiate(cloud, gameObject.transform);
        // Resets the clone to this object's origin so the puff appears at the cloud itself.
        instantiateCloud.transform.localPosition = new Vector3(0f, 0f, 0f);
        instantiateCloud.GetComponent<ParticleSystem>().Play();
        StartCoroutine(DestroyCloud(instantiateCloud));
    }
    private IEnumerator DestroyCloud(GameObject gc)
    {
        yield return new WaitForSeconds(4);
        Destroy(gc);
    }
    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
