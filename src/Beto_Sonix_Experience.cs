/*
 * Builds the Sonix scene for the "beto_sonix" word under a new "Group" root. The root holds a
 * clickable Beto_Sonix object, the Sonix model with its fly-cat child linked back to it, a rocket,
 * and a Beto model carrying nut and wrench props. The Beto_Hub added to that model is passed to
 * Beto_Sonix so clicks can animate it, and its ShowHello coroutine starts at once. The caller
 * receives the root and places it.
 */
using UnityEngine;

public class Beto_Sonix_Experience : Letter
{
    
        public void Awake()
    
    {

        wordId = "beto_sonix";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.6f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetEnvironment()

    {

        AsyncExperienceLoader AsyncRef = GetComponentInParent<AsyncExperienceLoader>();
        GameObject parent = new GameObject("Group");
        GameObject character = Instantiate(Resources.Load("AssetBundle/Objects/beto_sonix") as GameObject);
        SetParent(character, parent, false);
        SetScale(character, 1f, 1f, 1f);
        SetPosition(character, 0f, 0f, 0f);
        SetRotation(character, 0f, 0f, 0f);
        Beto_Sonix beto_s = character.AddComponent<Beto_Sonix>();
        // Gives the Beto_Sonix object a sphere collider so that its OnMouseDown receives clicks.
        AddSphereCollider(character, 0.8f, 1, 0, 0);

        GameObject sonix = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_sonix_beto") as GameObject);
        SetParent(sonix, parent, false);
        SetScale(sonix, 0.15f, 0.15f, 0.15f);
        SetPosition(sonix, -0.69f, -0.37f, -1f);
        Sonix s = sonix.AddComponent<Sonix>();
        AddBoxCollider(sonix, 1, 1, 1);
        // The Sonix_FlyCat component must already exist on the first grandchild of the Sonix
        // model. It is fetched rather than added, then given the Sonix reference.
        Sonix_FlyCat sflycat = sonix.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Sonix_FlyCat>();
        sflycat.sonix = s;

        GameObject rocket = Instantiate(Resources.Load("AssetBundle/Objects/rocket") as GameObject);
        SetParent(rocket, parent, false);
        SetScale(rocket, 0.6f, 0.6f, 0.6f);
        SetPosition(rocket, -1.11f, -1f, 0.5f);
        SetRotation(rocket, 0f, 180f, 0f);
        Rocket r = rocket.AddComponent<Rocket>();
        AddBoxCollider(rocket, 1f, 3.1f, 1f);

        GameObject beto_hub = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
        SetParent(beto_hub, parent, false);
        SetScale(beto_hub, 0.75f, 0.75f, 0.75f);
        SetPosition(beto_hub, 0.77f, -1f, 0f);
        SetRotation(beto_hub, 0f, 0f, 0f);
        GameObject nuts_wrenchs = Instantiate(Resources.Load("AssetBundle/Objects/nut_wrench") as GameObject);
        // The props are parented to the Beto model so they move with it.
        SetParent(nuts_wrenchs, beto_hub, false);
        SetScale(nuts_wrenchs, 0.4f, 0.4f, 0.4f);
        SetPosition(nuts_wrenchs, -0.13f, 0.97f, 0.24f);
        SetRotation(nuts_wrenchs, -0.92f, -9.75f, -24.3f);
        // Cleared before AddComponent so the new Beto_Hub's Awake sees false. Unlike the rocket
        // scene, addBetoLook is left at its default here.
        Beto_Hub.fromHub = false;
        Beto_Hub bh = beto_hub.AddComponent<Beto_Hub>();
        bh.onlyAnim = true;

        beto_s.beto = bh;
        // The coroutine runs on this component, not on bh, so it stops if this object is disabled
        // or destroyed.
        StartCoroutine(bh.ShowHello());


        return parent;
    }
    
}
