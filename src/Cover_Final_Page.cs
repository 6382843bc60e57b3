/*
 * Builds the final-page scene under a new "Group" object: a background model, a copy of the
 * controller's preprocessed companion and a Gus model, each parented, scaled, positioned and given
 * a collider and its in-cube behaviour. The argument v is kept in a static field and picks which
 * Gus audio clip is loaded. Under JCS3 the companion also plays its great reaction.
 */
using UnityEngine;
public class Cover_Final_Page : Letter
{
	public static int version = 0;
	public GameObject GetEnvironment(int v){
        // Kept static, so the last value passed stays readable as Cover_Final_Page.version after
        // this call.
        version = v;
		AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
		GameObject group = new GameObject ("Group");
        GameObject background = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/final_page_jcs1_ar"));
        SetParent(background, group, false);
        SetScale(background, 0.5f, 0.5f, 0.5f);
        SetPosition(background, 0, 0, 0);
        SetRotation (background, 0, 0, 0);
        //comp
        GameObject comp = Object.Instantiate (PleIQARController.instance.companionPreprocessed);
		comp.name = "Companion";
        SetParent(comp, group, false);
        SetScale(comp, 0.4f, 0.4f, 0.4f);
        SetPosition(comp, -0.30f, 0.12f, -0.24f);
        AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Companion_In_Cube cic = comp.AddComponent<Companion_In_Cube>();
        cic.showTransformation = false;
        cic.SetCongratsStuck();
        cic.typeCompanion = "Normal";
        // gus
        GameObject gus = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/companion_gus"));
        SetParent(gus, group, false);
        SetScale(gus, 0.4f, 0.4f, 0.4f);
        SetPosition(gus, 0.28f, 0.12f, -0.30f);
        AddCapsuleCollider(gus, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Gus_In_Cube gic = gus.AddComponent<Gus_In_Cube>();
		gic.comp = gus.GetComponent<Companion_Gus>();
        
        // With v = 2 the path is "Sounds/gus_final_cover_jcs2".
        AudioClip clip = loader.bank.GetAsset<AudioClip>("Sounds/gus_final_cover_jcs"+version);
        if (PleIQDataTrackable.IsJCS3()) {
            cic.PlayGreat();
            // Only this branch passes 1f as the second argument; the other passes 0f.
            gic.PlayAudio(clip, 1f);
        } else {
            gic.PlayAudio(clip, 0f);
        }
		
        return group;
		
	}
}
