/*
 * Builds the second cover scene under a new "Group" object with the same layout as the other
 * covers. Each part is created only if its template exists, so a missing asset leaves that part
 * out instead of stopping the build. The group is returned even if every part is skipped.
 */
using UnityEngine;
public class Cover_JCS2 : Letter
{
    public GameObject GetEnvironment(){
		AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
		GameObject group = new GameObject ("Group");

        // Background
        GameObject template = loader.bank.GetAsset<GameObject>("/Objects/cover_jcs2_ar");
        if (template != null) {
            GameObject background = Object.Instantiate (template);
            SetParent(background, group, false);
            SetScale(background, 0.5f, 0.5f, 0.5f);
            SetPosition(background, 0, -1, 0);
            SetRotation(background, 0, 0, 0); 
        }

        // Companion
        GameObject brujina = PleIQARController.instance.companionPreprocessed;
        if (brujina != null) {
            GameObject comp = Object.Instantiate (brujina);
            comp.name = "Companion";
            SetParent(comp, group, false);
            SetScale(comp, 0.4f, 0.4f, 0.4f);
            SetPosition(comp, -0.30f, -0.975f, -0.24f);
            AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
            Companion_In_Cube cic = comp.AddComponent<Companion_In_Cube>();
            cic.showTransformation = false;
            cic.typeCompanion = "Normal";
        }

        // Gus
        GameObject gustavito = loader.bank.GetAsset<GameObject>("/Objects/companion_gus");
        if (gustavito != null) {
            GameObject gus = Object.Instantiate (gustavito);
            SetParent(gus, group, false);
            SetScale(gus, 0.4f, 0.4f, 0.4f);
            // Gus sits at x 0.25, z -0.31 here, slightly nearer the centre than on the first
            // cover.
            SetPosition(gus, 0.25f, -0.975f, -0.31f);
            AddCapsuleCollider(gus, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
            Gus_In_Cube gic = gus.AddComponent<Gus_In_Cube>();
            gic.comp = gus.GetComponent<Companion_Gus>();
            
            // The intro clip plays only when Gus was built, since it goes through his Gus_In_Cube.
            AudioClip clip = loader.bank.GetAsset<AudioClip>("Sounds/gus_intro_cover_jcs2");
            gic.PlayAudio(clip, 0);
        }

        return group;
	}
}
