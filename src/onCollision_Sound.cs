/*
 * Plays hitSound once through this object's AudioSource each time a collision begins.
 */
using UnityEngine;


public class onCollision_Sound : MonoBehaviour
{
    public AudioClip     hitSound;

    private AudioSource  hit;

    void Start()
    {
        hit = GetComponent<AudioSource>();
    }

	void Update() { }

    void OnCollisionEnter()
    {
        hit.PlayOneShot(hitSound);
    }
}
