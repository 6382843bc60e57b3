/*
 * Builds the FSC56 T1 cover scene under a new "Group" object: a mount, a cover_tln2_ar set with
 * its chair hidden, a rocket with a Rocket_Val behaviour and a box collider, a hot air balloon,
 * and four companions cloned from the shared preprocessed companion. Three companions stand on the
 * ground with the types Naturalistic, Logical and Skate, their accessories switched to match, and
 * each wears its own copy of the backpack asset. The fourth rides inside the balloon's base, so it
 * follows the balloon. All assets come from the bank of the AsyncExperienceLoader in this object's
 * parents.
 */
using UnityEngine;

public class Cover_FSC56_T1 : Letter
{
    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader asyncExpLoad = GetComponentInParent<AsyncExperienceLoader>();

        GameObject group = new GameObject("Group");

        GameObject mount = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/cover_fsc56_t1"));
        SetParent(mount, group, false);
        SetScale(mount, 1f, 1f, 1f);

        GameObject chair = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/cover_tln2_ar"));
        chair.transform.Find("chair").gameObject.SetActive(false);
        SetScale(chair, 0.15f, 0.15f, 0.15f);
        SetParent(chair, group, false);
        SetPosition(chair, 0, -1f, 0.15f);
        SetRotation(chair, 0f, 0f, 0f);

        GameObject rocket = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/rocket_val"));
		SetParent(rocket, group, false);
        SetScale(rocket, 0.2f, 0.2f, 0.2f);
        SetPosition(rocket, 0.47f, -0.82f, -0.31f);
        SetRotation(rocket, 0f, -180f, 0f);
        rocket.AddComponent<Rocket_Val>();
        rocket.AddComponent<BoxCollider>();

        // The backpack asset is kept as a template and not instantiated here; SetBackpack makes a
        // separate copy for each companion that wears one.
        GameObject backpack = asyncExpLoad.bank.GetAsset<GameObject>("/Objects/backpack");

        GameObject airBalloon = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/hot_air"));
        // Renamed so the balloon has a fixed name instead of the "(Clone)" suffix that Instantiate
        // adds.
        airBalloon.name = "hotAirBalloon";
        SetParent(airBalloon, group, false);
        SetScale(airBalloon, 0.05f, 0.05f, 0.05f);
        SetPosition(airBalloon, -0.1f, 0.03f, 0.7f);

        var observer = GetComponent<PleIQTrackableEventHandler>();

		GameObject comp = Instantiate(PleIQARController.instance.companionPreprocessed);
		comp.name = "Companion";
        comp.transform.Find("Companion_Shadow").gameObject.SetActive(false);
		SetParent(comp, group, false);
		SetScale(comp, 0.25f, 0.25f, 0.25f);
		SetPosition(comp, 0.26f, -1f, -0.65f);
		AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
		Companion_In_Cube compT = comp.AddComponent<Companion_In_Cube>();
		compT.modeFSC56T1 = true;
		compT.showTransformation = false;
		compT.typeCompanion = "Naturalistic";
		// SetCompanionType runs after typeCompanion is assigned, so the switcher gets the final
		// type; the companion prefab must carry a CompanionAccesoriesSwitcher, or GetComponent
		// returns null and this throws.
		compT.GetComponent<CompanionAccesoriesSwitcher>().SetCompanionType(compT.typeCompanion);
		// The backpack is attached after the companion is fully built, because GetLocation looks
		// up its Body object by name.
		SetBackpack(backpack, GetLocation(comp));


		GameObject comp1 = Instantiate(PleIQARController.instance.companionPreprocessed);
		comp1.name = "Companion 1";
        comp1.transform.Find("Companion_Shadow").gameObject.SetActive(false);
		SetParent(comp1, group, false);
		SetScale(comp1, 0.25f, 0.25f, 0.25f);
		SetPosition(comp1, -0.36f, -1f, -0.148f);
		SetRotation(comp1, 0f, 160f, 0f);
		AddCapsuleCollider(comp1, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
		Companion_In_Cube compT1 = comp1.AddComponent<Companion_In_Cube>();
		compT1.showTransformation = false;
		compT1.typeCompanion = "Logical";
		compT1.GetComponent<CompanionAccesoriesSwitcher>().SetCompanionType(compT1.typeCompanion);
		SetBackpack(backpack, GetLocation(comp1));

		GameObject comp2 = Instantiate(PleIQARController.instance.companionPreprocessed);
		comp2.name = "Companion 2";
        comp2.transform.Find("Companion_Shadow").gameObject.SetActive(false);
		SetParent(comp2, group, false);
		SetScale(comp2, 0.25f, 0.25f, 0.25f);
		SetPosition(comp2, 0.35f, -1f, 0.17f);
		SetRotation(comp2, 0f, 200f, 0f);
		AddCapsuleCollider(comp2, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
		Companion_In_Cube compT2 = comp2.AddComponent<Companion_In_Cube>();
		compT2.showTransformation = false;
		compT2.typeCompanion = "Skate";
		compT2.GetComponent<CompanionAccesoriesSwitcher>().SetCompanionType(compT2.typeCompanion);
		SetBackpack(backpack, GetLocation(comp2));

		GameObject comp3 = Instantiate(PleIQARController.instance.companionPreprocessed);
		comp3.name = "Companion HotAirBalloon";
		// The rider is parented to balloon_base inside hotair_balloon_model_v01 rather than to the
		// group, so it moves with the balloon.
		GameObject hotairBalloonBaseObject = airBalloon.transform.Find("hotair_balloon_model_v01").transform.Find("balloon_base").gameObject;
		SetParent(comp3, hotairBalloonBaseObject, false);
		SetScale(comp3, 1f, 1f, 1f);
		SetPosition(comp3, 0, 0.6f, 0);
		AddCapsuleCollider(comp3, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
		Companion_In_Cube compT3 = comp3.AddComponent<Companion_In_Cube>();
		compT3.showTransformation = false;
		compT3.typeCompanion = "Normal";


        return group;
    }

    /// <summary>
    /// Each call instantiates a new copy of the template, so calling it twice for one companion
    /// gives two backpacks. The copy is turned 180 degrees, parented under the given body, offset
    /// by 0.15 on y and -0.5 on z, and scaled to 0.7.
    /// </summary>
    private void SetBackpack(GameObject bp, GameObject comp)
    {
        var backpack = Instantiate(bp);
        SetRotation(backpack, 0, 180f, 0);
        SetParent(backpack, comp, false);
        SetPosition(backpack, 0, 0.15f, -0.5f);
        SetScale(backpack, 0.7f, 0.7f, 0.7f);
    }

    /// <summary>
    /// Walks Companion_Container, then Body_Controller, then Body by name; if any level is missing,
    /// Find returns null and the chained access throws.
    /// </summary>
    private GameObject GetLocation(GameObject c)
	{
		return c.transform.Find("Companion_Container").transform.Find("Body_Controller").transform.Find("Body").gameObject;
    }
}
