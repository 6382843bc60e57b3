/*
 * Sets up the shark letter experience. Awake registers the word and its upper-case initial, and
 * the two factory methods clone a given prefab and place it. GetCharacter chooses scale and offset
 * by whether an AR challenge is running, adds a collider and the Shark behaviour, and attaches a
 * WaterBackgroundDisplay whose marker name also depends on that mode. GetEnvironment clones the
 * scene prop, removes two nested children outside standard AR mode, and sets its ambient clip.
 */
using UnityEngine;

public class Shark_Experience : Letter
{

    public void Awake()
    {
        wordId = "shark";
        // Takes the first character of the looked-up name and upper-cases it, so an empty name
        // would throw here.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        // obj defaults to null but goes straight to Instantiate, so callers must pass a prefab.
        GameObject shark = Instantiate(obj) as GameObject;
        if (PleIQARController.arInChallenge)
        {
            SetScale(shark, 1f, 1f, 1f);
            SetPosition(shark, 0f, 0.2f, 0f);
            SetRotation(shark, 0f, 180f, 0f);
            WaterBackgroundDisplay background = shark.AddComponent<WaterBackgroundDisplay>();
            background.SetNameTrackable("marker_calbenix_apla1", 0);
        }
        else
        {
            SetScale(shark, 0.75f, 0.75f, 0.75f);
            SetPosition(shark, 0f, 0.86f, 0f);
            SetRotation(shark, 0f, 180f, 0f);
        }
        AddCapsuleCollider(shark, Vector3.zero, 0.4f, 2.5f, 2);
        Shark _shark = shark.AddComponent<Shark>();
        // Both branches attach a WaterBackgroundDisplay at index 0, each bound to a different
        // marker name.
        if (!PleIQARController.arInChallenge)
        {
            WaterBackgroundDisplay background = shark.AddComponent<WaterBackgroundDisplay>();
            background.SetNameTrackable("marker_jcs1_64_shark", 0);
        }
        return shark;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 0.798f, 0.798f, 0.798f);
        SetPosition(environment, 0f, -0.62f, -0.01f);
        SetRotation(environment, 0f, 180f, 0f);
        if(!DataController.instance.InStandardARMode())
        {
            // Depends on the prefab layout: child 2 must itself have at least three children, and
            // its children 1 and 2 are destroyed.
            Transform parent = environment.transform.GetChild(2);
            Destroy(parent.transform.GetChild(1).gameObject);
            Destroy(parent.transform.GetChild(2).gameObject);
        }

        SoundsHandler sound = environment.GetComponent<SoundsHandler>();
        // The clip is looked up on the environment's own SoundsHandler, so the prefab must carry
        // one.
        SetAudioEnvironmenByClip(environment, sound.GetSound("turtle_environment"));
        return environment;
    }

}
