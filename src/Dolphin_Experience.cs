/*
 * Builds the dolphin letter experience in two steps that share one field. GetCharacter clones the
 * dolphin prefab and stores its grandchild as controller, which gets the Dolphin behaviour and a
 * capsule collider. GetEnvironment then spawns the water cube and lists controller as its only
 * obstacle, so GetCharacter must run first or the water receives a null obstacle.
 */
using UnityEngine;

public class Dolphin_Experience : Letter {
    GameObject controller;
    void Awake () {
        wordId = "dolphin";
        cha = DataController.instance.GetTextNameCharacter (wordId) [0].ToString ().ToUpper ();
        SetWord (WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null){
        GameObject o = GameObject.Instantiate (obj) as GameObject;
        SetScale (o, 6f, 6f, 6f);
        SetPosition (o, 0f, 0.1f, -0.35f);
        SetRotation (o, 0f, 180f, 0f);
        controller = o.transform.GetChild (0).transform.GetChild (0).gameObject;
        controller.AddComponent<Dolphin> ();
        AddCapsuleCollider (controller, new Vector3(0f,0f,0f), 0.05f, 0.3f,2);

        return o;
    }

    public GameObject GetEnvironment(GameObject obj = null){
        GameObject o = GameObject.Instantiate (GetPrefab ("Elements/water_cube", "EX")) as GameObject;
        WaterCube WC = o.GetComponent<WaterCube> ();
        WC.obstacles = new GameObject[]{ controller };
        WC.updateObstacles ();
        SetScale (o, 0.7f, 0.7f, 0.7f);
        SetPosition (o, 0f, -0.6f, 0f);
        SetAudioEnvironment (o, "Elements/water_cube/water_loop");
        AddAudioSources (o, 2);
        // Indexes 1 and 2 below need three AudioSources on the water cube: the two just added plus
        // one already present ahead of them.
        sounds = o.GetComponents<AudioSource> ();
        sounds [1].clip = Resources.Load ("Sounds/Elements/water_cube/splash_1") as AudioClip;
        sounds [2].clip = Resources.Load ("Sounds/Elements/water_cube/splash_2") as AudioClip;
        return o;
    }
}
