/*
 * Builds the windsurf letter's character and environment, with a separate layout for the FSC56
 * main AR scene. The character is cloned into a scaled, rotated container, which GetCharacter
 * returns. In that scene it also gets a gravity-free Rigidbody, so it can trigger on the letters.
 * In the same mode, GetEnvironment flattens the water and creates four buoys and six trigger
 * letters from a to f. In every mode it adds a water loop and two splash clips to the water cube.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Windsurf_Experience : Letter
{
    public void Awake()
    {
        this.wordId = "windsurf";
        this.cha = DataController.instance.GetTextNameCharacter(this.wordId)[0].ToString().ToUpper();
        this.SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        // The container carries the scale, rotation and position, so the clone inside stays at
        // unit scale.
        GameObject container = new GameObject("Container_Windsurf");
        this.SetScale(container, 0.25f, 0.25f, 0.25f);
        this.SetRotation(container, 0, 180, 0);
        this.SetPosition(container, 0, 0.12f, 0);

        if (DataController.instance.IsFSC56() && DataController.instance.InMainARScene())
        {
            // In the AR game scene the board sits lower, at -0.4.
            this.SetPosition(container, 0f, -0.4f, 0f);
        }
        else
        {
            this.SetPosition(container, 0, 0.12f, 0);
        }

        GameObject character = GameObject.Instantiate(obj);
        SetScale(character, 1f, 1f, 1f);
        SetParent(character, container, false);

        // Add Colliders
        AddSphereCollider(character, 1.5f, 0, 0, 0);

        // Add Rigidbody
        if (DataController.instance.IsFSC56() && DataController.instance.InMainARScene())
        {
            // Gravity is off, so the body exists only to enable trigger contacts with the letters
            // and does not make the board fall.
            Rigidbody rb = character.AddComponent<Rigidbody>();
            rb.useGravity = false;
        }

        // Add Scripts
        character.AddComponent<Windsurf>();


        // The container is returned, not the character, so callers place the wrapper.
        return container;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = GameObject.Instantiate(obj);

        if (DataController.instance.IsFSC56() && DataController.instance.InMainARScene())
        {
            // Scaling X and Z by 2 and Y by 0.25 widens the water surface and flattens it.
            this.SetScale(environment, 2f, .25f, 2f);
            this.SetPosition(environment, 0f, -0.7f, 0f);

            // Buoys 3D
            List<GameObject> buoys = new List<GameObject>();
            // Each buoy is found by its exact child name; a missing child makes .gameObject throw.
            buoys.Add(environment.transform.Find("Windsurf_Buoy").gameObject);
            buoys.Add(environment.transform.Find("Windsurf_Buoy (1)").gameObject);
            buoys.Add(environment.transform.Find("Windsurf_Buoy (2)").gameObject);
            buoys.Add(environment.transform.Find("Windsurf_Buoy (3)").gameObject);

            foreach (GameObject buoy in buoys)
            {
                // The buoys are moved off the flattened environment onto this object, so its
                // 2/0.25/2 scale does not distort them. They are then rescaled to 0.25.
                SetParent(buoy, gameObject, false);
                this.SetScale(buoy, 0.25f, 0.25f, 0.25f);
                this.SetRotation(buoy, 0, 0, 0);
            }
            this.SetPosition(buoys[0], -1.44f, 0.55f, -1.44f);
            this.SetPosition(buoys[1], 1.44f, 0.55f, 1.44f);
            this.SetPosition(buoys[2], 0.55f, 0.55f, -0.55f);
            this.SetPosition(buoys[3], 1.44f, 0.55f, -1.44f);

            // Letters
            string path = "Prefabs/Letters Numbers/letter_";
            List<GameObject> letters = new List<GameObject>();
            // Each character forms a Resources path such as "Prefabs/Letters Numbers/letter_a"; a
            // missing prefab leaves nothing to instantiate.
            List<char> letterStrings = new List<char> { 'a', 'b', 'c', 'd', 'e', 'f' };
            foreach (char letterString in letterStrings)
            {
                GameObject letter = GameObject.Instantiate(Resources.Load(path + letterString) as GameObject);
                // The name is set to the bare letter because Windsurf_Letter looks up its teacher
                // audio from the upper-cased object name.
                letter.name = letterString.ToString();
                SetParent(letter, gameObject, false);
                // The negative X scale mirrors the letter.
                this.SetScale(letter, -0.25f, 0.25f, 0.25f);
                // The int Range excludes 359, so the spin is 0 to 358 degrees.
                this.SetRotation(letter, 90, Random.Range(0, 359), 0);
                this.SetPosition(letter, 0, 0.6f, 0);

                // Add Colliders
                BoxCollider box = letter.AddComponent<BoxCollider>();
                // As a trigger, the letter lets the board pass through while still firing
                // Windsurf.OnTriggerEnter.
                box.isTrigger = true;

                // Add Scripts
                letter.AddComponent<Windsurf_Letter>();

                // Add to list
                letters.Add(letter);
            }
            // The indices follow the list order, so index 0 is 'a' and index 5 is 'f'. These
            // positions replace the shared placeholder set in the loop.
            this.SetPosition(letters[0], -1.4f, 0.6f, 0f);
            this.SetPosition(letters[1], 0f, 0.6f, -1.45f);
            this.SetPosition(letters[2], -1.17f, 0.6f, -0.8f);
            this.SetPosition(letters[3], 1.35f, 0.6f, 0f);
            this.SetPosition(letters[4], 0f, 0.6f, 1.11f);
            this.SetPosition(letters[5], 0f, 0.6f, -1f);
        }
        else
        {
            this.SetScale(environment, 0.7f, 0.7f, 0.7f);
            this.SetPosition(environment, 0f, -0.6f, 0f);
        }

        // Add Audio
        GameObject water_cube = environment.transform.Find("Water_Cube").gameObject;
        SetAudioEnvironment(water_cube, "Elements/water_cube/water_loop");

        // After two sources are added, clips go to indices 1 and 2. This relies on the water cube
        // already holding one AudioSource at index 0.
        AddAudioSources(water_cube, 2);
        sounds = water_cube.GetComponents<AudioSource>();

        sounds[1].clip = (AudioClip)Resources.Load("Sounds/Elements/water_cube/splash_1");
        sounds[2].clip = (AudioClip)Resources.Load("Sounds/Elements/water_cube/splash_2");

        return environment;
    }
}
