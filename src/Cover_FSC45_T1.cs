/*
 * Builds the FSC45 T1 cover scene under a new empty "Group" object and returns it. The scene holds
 * a companion cloned from the shared preprocessed companion, plus a mount, a generators set, an
 * island, a ball and a dog, each instantiated from the bank of the AsyncExperienceLoader found in
 * this object's parents. Unwanted children of the reused prefabs are switched off, and each object
 * is parented to the group before its position, rotation and scale are set. Only the companion and
 * the dog are given colliders and behaviour components here, so they are the parts that react to
 * taps.
 */
using UnityEngine;

public class Cover_FSC45_T1 : Letter
{
    public GameObject GetEnvironment()
    {
        // GetComponentInParent also checks this object itself; if no loader is found, the first
        // bank lookup below throws.
        AsyncExperienceLoader asyncExpLoad = GetComponentInParent<AsyncExperienceLoader>();


		GameObject group = new GameObject("Group");


		GameObject comp = Instantiate(PleIQARController.instance.companionPreprocessed);
		comp.name = "Companion";
        // Transform.Find returns null when no child has that exact name, so the companion prefab
        // must contain Companion_Shadow or this line throws.
        comp.transform.Find("Companion_Shadow").gameObject.SetActive(false);
		SetParent(comp, group, false);
		SetScale(comp, 0.25f, 0.25f, 0.25f);
		SetPosition(comp, 0.26f, -1f, -0.65f);
		AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
		// Unity runs the new component's Awake inside AddComponent when the object is active, so
		// the fields below are set after it and are seen only by later callbacks such as Start.
		Companion_In_Cube compT = comp.AddComponent<Companion_In_Cube>();
        compT.modeFSC45T1 = true;
		compT.showTransformation = false;
		compT.typeCompanion = "Normal";


		GameObject mount = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/cover_fsc45_t1"));
		SetParent(mount, group, false);
		SetPosition(mount, 0.1f, -0.5f, 0);
		SetScale(mount, 0.26f, 0.26f, 0.26f);

		GameObject generators = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/cover_tln1_ar"));
		// The cover_tln1_ar prefab is reused only for what remains once its Generators and
		// tree_main children are hidden.
		generators.transform.Find("Generators").gameObject.SetActive(false);
		generators.transform.Find("tree_main").gameObject.SetActive(false);
		SetParent(generators, group, false);
		SetRotation(generators, 0f, 0, 0);
		SetPosition(generators, 0, -1f, 0.01f);
		SetScale(generators, 0.15f, 0.15f, 0.15f);

		GameObject island = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/island"));
		// The island's coconuts, terrain, palm, coconut model and all four sight-word controllers
		// are hidden; each must exist under its exact name or Find returns null and the line
		// throws.
		GameObject islandRoot = island.transform.Find("Island").gameObject;
		islandRoot.transform.Find("Coconuts").gameObject.SetActive(false);
		islandRoot.transform.Find("Island_terrain").gameObject.SetActive(false);
		islandRoot.transform.Find("Palm").gameObject.SetActive(false);
		island.transform.Find("island_coconut_model_01").gameObject.SetActive(false);
		island.transform.Find("SightWordController").gameObject.SetActive(false);
		island.transform.Find("SightWordController (1)").gameObject.SetActive(false);
		island.transform.Find("SightWordController (2)").gameObject.SetActive(false);
		island.transform.Find("SightWordController (3)").gameObject.SetActive(false);
		SetParent(island, group, false);
		SetPosition(island, -0.43f, -0.94f, 0);
		SetRotation(island, 0f, 140f, -7.7f);
		SetScale(island, 0.4f, 0.4f, 0.4f);

		GameObject ball = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/ball_pelota"));
		SetParent(ball, group, false);
		SetPosition(ball, -0.21f, -0.88f, -0.74f);
		SetScale(ball, 0.4f, 0.4f, 0.4f);

		GameObject dog = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/dog"));
        SetParent(dog, group, false);
		SetPosition(dog, 0.43f, -0.96f, -0.05f);
		SetRotation(dog, 0f, 180f, 0f);
        SetScale(dog, 0.25f, 0.25f, 0.25f);
		// ExperienceActors.Dog handles taps in OnMouseDown, which only fires on an object with a
		// collider.
		AddSphereCollider(dog, 0.7f, 0, 0.5f);
		dog.AddComponent<ExperienceActors.Dog>();


		return group;
    }
}
