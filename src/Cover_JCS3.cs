/*
 * Builds the third cover scene under a new "Group" object. A background sits at y -1, with the
 * preprocessed companion on the left and a Gus model on the right. Both figures stand at y -0.975
 * with capsule colliders and their in-cube behaviours.
 */
using UnityEngine;
public class Cover_JCS3 : Letter
{
    public GameObject GetEnvironment(){
		// Every asset below is fetched through this parent loader's bank, so the component must
		// sit beneath an AsyncExperienceLoader.
		AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
		GameObject group = new GameObject ("Group");
        GameObject background = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/cover_jcs3_ar"));
        SetParent(background, group, false);
        SetScale(background, 0.5f, 0.5f, 0.5f);
        SetPosition(background, 0, -1, 0);
		SetRotation(background, 0, 0, 0); 
        //comp
        GameObject comp = Object.Instantiate (PleIQARController.instance.companionPreprocessed);
		comp.name = "Companion";
        SetParent(comp, group, false);
        SetScale(comp, 0.4f, 0.4f, 0.4f);
        SetPosition(comp, -0.30f, -0.975f, -0.24f);
        AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Companion_In_Cube cic = comp.AddComponent<Companion_In_Cube>();
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";
        // gus
        GameObject gus = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/companion_gus"));
        SetParent(gus, group, false);
        SetScale(gus, 0.4f, 0.4f, 0.4f);
        SetPosition(gus, 0.25f, -0.975f, -0.31f);
        AddCapsuleCollider(gus, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Gus_In_Cube gic = gus.AddComponent<Gus_In_Cube>();
		gic.comp = gus.GetComponent<Companion_Gus>();
		
		// Gus plays the third cover's intro clip with 0 as the second argument, as on the first
		// cover.
		AudioClip clip = loader.bank.GetAsset<AudioClip>("Sounds/gus_intro_cover_jcs3");
		gic.PlayAudio(clip, 0);
        return group;
		
	}
}
