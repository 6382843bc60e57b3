/*
 * Assembles the ducks scene under one new Group object: a backdrop from Resources, two duck clones
 * placed left and right, and the water cube. Each duck gets a box collider, the Duck behaviour and
 * hidden wings. Only the left duck is handed to the water as an obstacle, and the water gets its
 * ambient loop plus two splash clips.
 */
using UnityEngine;

public class Ducks_Experience : Letter {
    private GameObject controller;
    public void Awake () {
        wordId = "ducks";
        cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
        SetWord (WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment(){
        AsyncExperienceLoader aL = GetComponentInParent<AsyncExperienceLoader>();
        GameObject g = new GameObject ("Group");
        GameObject back = GameObject.Instantiate (Resources.Load ("AssetBundle/Objects/ducks") as GameObject);

        SetParent (back, g, false);
        SetScale (back, 1f, 1f, 1f);
        SetPosition (back, 0f, 0f, 0f);
        SetRotation (back, 0f, 0f, 0f);

        GameObject c = GameObject.Instantiate (Resources.Load("AssetBundle/Objects/duck") as GameObject);
        AddBoxCollider (c, -0.5f, 1f, 1f, new Vector3(-0.02f,0.68f,0f));
        c.AddComponent<Duck>();
        // Finding by path assumes the duck prefab holds animal_duck_modeling_v01 with an
        // animal_duck_wings child; a missing name throws a null reference.
        c.transform.Find ("animal_duck_modeling_v01").transform.Find ("animal_duck_wings").gameObject.SetActive (false);
        SetParent (c, g, false);
        SetScale (c, 0.6f, 0.6f, 0.6f);
        SetPosition (c, -0.3f, -0.1f, -0.2f);
        SetRotation (c, 0f, 180f, 0f);

        GameObject o = GameObject.Instantiate (Resources.Load("AssetBundle/Objects/duck") as GameObject);
        AddBoxCollider (o, -0.5f, 1f, 1f, new Vector3(-0.02f,0.68f,0f));
        o.AddComponent<Duck>();
        o.transform.Find ("animal_duck_modeling_v01").transform.Find ("animal_duck_wings").gameObject.SetActive (false);
        SetParent (o, g, false);
        SetScale (o, 0.6f, 0.6f, 0.6f);
        SetPosition (o, 0.3f, -0.1f, 0.13f);
        SetRotation (o, 0f, 180f, 0f);


        GameObject water = GameObject.Instantiate (GetPrefab ("Elements/water_cube", "EX")) as GameObject;
        WaterCube WC = water.GetComponent<WaterCube> ();
        // Only the first duck, at x -0.3, is registered with the water; the second duck is not an
        // obstacle.
        controller = c;
        WC.obstacles = new GameObject[]{ controller };
        WC.updateObstacles ();
        SetParent (water, g, false);
        SetScale (water, 0.7f, 0.7f, 0.7f);
        SetPosition (water, 0f, -0.6f, 0f);
        SetAudioEnvironment (water, "Elements/water_cube/water_loop");
        AddAudioSources (water, 2);
        // Splash clips go to indexes 1 and 2, which assumes the environment loop source sits at
        // index 0 ahead of the two added ones.
        sounds = water.GetComponents<AudioSource> ();
        sounds[1].clip = Resources.Load ("Sounds/Elements/water_cube/splash_1") as AudioClip;
        sounds[2].clip = Resources.Load ("Sounds/Elements/water_cube/splash_2") as AudioClip;

        return g;
    }
}
