/*
 * Makes a tappable balloon that drifts sideways. Start sets up audio and starts SetComponents,
 * which adds the physics components and, one second later, pushes the balloon left or right at
 * random. A tap replaces that push with a stronger sideways one plus a push along -Z, and plays
 * one of three touch clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Balloon_AR: Experience
{
    private ConstantForce force;
    private new Rigidbody rigidbody;

    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        StartCoroutine(SetComponents());
    }

    /// <summary>
    /// Physics components are added and the rigidbody configured at once; the drift force
    /// starts only after one second.
    /// </summary>
    public IEnumerator SetComponents()
    {
        gameObject.AddComponent<Rigidbody>();
        rigidbody = GetComponent<Rigidbody>();
        rigidbody.useGravity = false;
        // Freezing Y holds the balloon at its height while the constant force moves it in X and Z.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        gameObject.AddComponent<ConstantForce>();
        yield return new WaitForSeconds(1);
        force =  GetComponent<ConstantForce>();
        AddInitialForce();
    }

    void OnMouseDown()
    {
        AddTouchForce();
        // Range(1, 4) yields touch clips 1 to 3.
        Play("balloon_touch_" + UnityEngine.Random.Range(1, 4));
    }

    void AddInitialForce()
    {
        force.force = new Vector3(GetRandomSignal() * 0.2f, 0, 0);
    }

    void AddTouchForce()
    {
        // force stays null for the first second, so a tap during that time only plays a sound.
        if (force != null)
            force.force = new Vector3(GetRandomSignal() * 0.5f, 0, -0.5f);
    }

    int GetRandomSignal()
    {
        switch (UnityEngine.Random.Range(0, 2))
        {
            case 0:
                return -1;
            case 1:
                return 1;
        }
        // Not reached, because Range(0, 2) returns only 0 or 1.
        return 0;
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
