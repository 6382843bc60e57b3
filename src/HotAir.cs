/*
 * Hot-air balloon that plays one of three touch clips on every tap (Random.Range 1 to 4 gives 1, 2
 * or 3). On the first tap only, it sets up MoveObjectAB from its local position to a fixed point
 * and starts it.
 */
using UnityEngine;

public class HotAir : Experience
{
    private MoveObjectAB ab;
    private bool oneTime = true;
    void Start ()
	{
		anim 			= transform.GetChild (0).GetComponent<Animator> ();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	private void OnMouseDown ()
	{
		Play ("balloon_touch_" + Random.Range (1, 4));
	    ab = gameObject.GetComponent<MoveObjectAB>();
	    // Reuses an existing MoveObjectAB before adding a new one.
	    if (ab == null)
	        ab = gameObject.AddComponent<MoveObjectAB>();

	    if (ab && oneTime)
	    {
	        oneTime = false;
            ab.SetPosition(transform.localPosition, new UnityEngine.Vector3(-3,0.55f,0.3f),0.3f, false, true);
            ab.run = true;
        }

	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
