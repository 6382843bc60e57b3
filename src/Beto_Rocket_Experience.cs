/*
 * Assembles the rocket scene for the "beto_rocket" word. Awake sets up the letter from the word's
 * name text. GetEnvironment builds a "Group" root holding the rocket, two cloud objects and a
 * character, and the character's first child carries a jetpack and a Beto model. The scene is
 * linked by handing the Beto_Hub and Beto_Rocket_Jetpack components to the rocket's Beto_Rocket
 * component, so that component holds references to both. The root is returned without a position
 * of its own, so placing it is left to the caller.
 */
using UnityEngine;

public class Beto_Rocket_Experience : Letter
{
    
        public void Awake()
    
    {

        wordId = "beto_rocket";
        // Takes the first character of the word's name text and upper-cases it. The text must not
        // be empty, because indexing [0] on an empty string throws.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetEnvironment()

    {
        AsyncExperienceLoader AsyncRef = GetComponentInParent<AsyncExperienceLoader>();
        GameObject parent = new GameObject("Group");

        GameObject rocket = Instantiate(Resources.Load("AssetBundle/Objects/beto_rocket") as GameObject);
        SetParent(rocket, parent, false);
        SetScale(rocket, 1f, 1f, 1f);
        SetPosition(rocket, 0f, 0f, 0f);
        SetRotation(rocket, 0f, 0f, 0f);
        Beto_Rocket beto_R = rocket.AddComponent<Beto_Rocket>();
        // The rocket prefab needs a direct child named "Plane", which the rocket component keeps
        // as planeText. It starts hidden.
        beto_R.planeText = beto_R.transform.Find("Plane").gameObject;
        beto_R.planeText.SetActive(false);
        AddSphereCollider(rocket, 0.8f,0,0,0);

        GameObject cloud = Instantiate(Resources.Load("AssetBundle/Objects/cloud") as GameObject);
        SetParent(cloud, parent, false);
        SetScale(cloud, 0.35f, 0.35f, 0.35f);
        SetPosition(cloud, 0f, -1.73f, 0.55f);
        SetRotation(cloud, 0f, 0f, 0f);

        GameObject cloudAirplane;
        cloudAirplane = Instantiate(GetPrefab("Elements/Clouds_Airplane", "EX")) as GameObject;
        // The airplane clouds are parented to the rocket rather than to the group, so they follow
        // the rocket's transform.
        SetParent(cloudAirplane, rocket, false);
        SetScale(cloudAirplane, 0.2f, 0.2f, 0.2f);
        SetPosition(cloudAirplane, 0.3f, -1.15f, 0.1f);
        SetRotation(cloudAirplane, -90f, 150f, 0f);

        GameObject char1 = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto_rocket") as GameObject);
        SetParent(char1, parent, false);
        SetScale(char1, 0.7f, 0.7f, 0.7f);
        SetPosition(char1, 0f, 0f, 0f);
        SetRotation(char1, 0f, 0f, 0f);

        GameObject jetpack = Instantiate(Resources.Load("AssetBundle/Objects/beto_jetpack") as GameObject);
        // The character's first child is the anchor. It gets the jetpack component, the jetpack
        // model and the Beto model, so all three move with it.
        GameObject charArmature = char1.transform.GetChild(0).gameObject;
        Beto_Rocket_Jetpack brj = charArmature.AddComponent<Beto_Rocket_Jetpack>();
        SetParent(jetpack, charArmature, false);
        SetScale(jetpack, 1f, 1f, 1f);
        SetPosition(jetpack, 0f, 0f, 0f);
        SetRotation(jetpack, 0f, 180f, 0f);

        GameObject beto_hub = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
        SetParent(beto_hub, charArmature, false);
        SetScale(beto_hub, 0.91f, 0.91f, 0.91f);
        SetPosition(beto_hub, 0f, -1.2f, 0f);
        SetRotation(beto_hub, 0f, 180f, 0f);
        // This static flag is shared by every Beto_Hub. It is cleared before AddComponent, so it
        // already holds false when the new component's Awake runs.
        Beto_Hub.fromHub = false;
        Beto_Hub bh = beto_hub.AddComponent<Beto_Hub>();
        bh.addBetoLook = false;
        bh.onlyAnim = true;

        // Gives the rocket component its references to the Beto and jetpack components.
        beto_R.beto = bh;
        beto_R.brj = brj;


        return parent;
    }
}
