/*
 * Sets up the experience for the letter A: Awake registers it as a text-character letter and
 * shifts its position. GetCharacter returns a holder object with the airplane model, a box
 * collider and an Airplane component. GetEnvironment builds clouds, idle airplane audio and one of
 * two scenery prefabs.
 */
using UnityEngine;

public class Letter_A : Letter {

	// Use this for initialization
	void Awake () {
        cha = "A";

        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        //ACCIONES EN EL JUEGO
        IncrementYPosition(0.5f);
        IncrementZPosition(1.5f);
    }
    
    public GameObject GetCharacter () {
        // The holder carries the tilt and height offset, so the prefab itself stays at unit scale
        // under it.
        GameObject GO_Avion = new GameObject();
        SetScale(GO_Avion, 1, 1, 1);
        SetPosition(GO_Avion, 0, 0.68f, 0);
        SetRotation(GO_Avion, 10, 0, 10);

        GameObject go = Instantiate(GetPrefab("Cube 1/Airplane", "EX")) as GameObject;
        SetScale(go, 1, 1, 1);
        SetParent(go, GO_Avion, false);
        AddBoxCollider(go, 1f, 0.8f, 1);
        go.AddComponent<Airplane>();

        return GO_Avion;
    }

    public GameObject GetEnvironment () {
        GameObject GO_Environment = new GameObject("EnvironmentCity");

        GameObject GO_Clouds = Instantiate(GetPrefab("Elements/Clouds_Airplane", "EX")) as GameObject;
        SetParent(GO_Clouds, GO_Environment, false);
        SetScale(GO_Clouds, 0.2f, 0.2f, 0.2f);
        SetPosition(GO_Clouds, 0.3f, 0.39f, 0.1f);
        SetRotation(GO_Clouds, -90, 150, 0);

        SetAudioEnvironment(GO_Environment, "Cube 1/Airplane/Airplane_Idle");

        // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1, and each
        // scenery has an even chance.
        int greenOrZeppelin = UnityEngine.Random.Range(0, 2);
        if (greenOrZeppelin==0) {
            GameObject GO_Airplane_Environment = Instantiate(GetPrefab("Cube 1/Airplane_Environment", "EX")) as GameObject;
            SetParent(GO_Airplane_Environment, GO_Environment, false);
            SetScale(GO_Airplane_Environment, 0.0909f, 0.0909f, 0.0909f);
            SetPosition(GO_Airplane_Environment, 0, -0.61f, 0);
            SetRotation(GO_Airplane_Environment, 0, 90, 0);
        } else {
            GameObject GO_Zeppelin_Environment = Instantiate(GetPrefab("Cube 5/Zeppelin_Environment", "EX")) as GameObject;
            SetParent(GO_Zeppelin_Environment, GO_Environment, false);
            SetScale(GO_Zeppelin_Environment, 6.528f, 6.528f, 6.528f);
            SetPosition(GO_Zeppelin_Environment, 0, -0.6f, 0.02f);
            SetRotation(GO_Zeppelin_Environment, 0, -90, 0);
        }

        // Reads an AudioSource on the environment root; if none exists, GetComponent returns null
        // and this line throws.
        GO_Environment.GetComponent<AudioSource>().volume = 0.6f;

        return GO_Environment;
    }
}
