/*
 * Destroys its GameObject on request, first waiting frame by frame while audioSourceDependency is
 * playing so its sound finishes. With no dependency set, it destroys immediately.
 */
using System.Collections;
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public AudioSource audioSourceDependency;

    public void CallToDestroy()
    {
        StartCoroutine(WaitToDestroy());
    }

    IEnumerator WaitToDestroy ()
    {
        if (audioSourceDependency != null)
        {
            while(audioSourceDependency.isPlaying)
            {
                yield return null;
            }
        }

        Destroy(this.gameObject);
    }

}
