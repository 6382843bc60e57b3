/*
 * Builds the QUADAVIK cover under a "Group" object that is itself scaled to 0.7 and lowered to y
 * -0.5 before any child is attached. Inside it go the background, the preprocessed companion, a
 * Sytaro model with Sytaro_Hub, Gus flagged for this cover, an Abril model with Abril_Hub and a
 * moon. It also holds eight stripped-down star copies and a rocket with Rocket_Val and a box
 * collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cover_QUADAVIK_2024 : Letter
{
    public GameObject GetEnvironment(){
		AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
		GameObject group = new GameObject ("Group");
        SetScale(group, 0.7f, 0.7f, 0.7f);
        SetPosition(group, 0, -0.5f, 0);
        GameObject background = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/cover_quadavik"));
        SetParent(background, group, false);
        SetScale(background, 1, 1, 1);

        //comp
        GameObject comp = Object.Instantiate (PleIQARController.instance.companionPreprocessed);
		comp.name = "Companion";
        SetParent(comp, group, false);
        SetScale(comp, 0.25f, 0.25f, 0.25f);
        // The companion is placed at x -0.45, z -0.45 with a 0.25 scale, smaller than the 0.4 used
        // on the JCS covers.
        SetPosition(comp, -0.45f, -1, -0.45f);
        AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Companion_In_Cube cic = comp.AddComponent<Companion_In_Cube>();
        // modeCal is cleared only on this cover's companion.
        cic.modeCal = false;
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";
        // sytaro
        GameObject cep = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/cx_cal30_sytaro"));
        SetParent(cep, group, false);
        SetScale(cep, 0.26f, 0.26f, 0.26f);
        SetPosition(cep, -0.51f, -1, 0.061f);
        AddSphereCollider(cep, 0.96f, 0, 0.93f, 0);        
        // The static flag is set before AddComponent, so the new Sytaro_Hub sees the cover value
        // from its first callback.
        Sytaro_Hub.fromHub = false;
        cep.AddComponent<Sytaro_Hub>();
        // gus
        GameObject gus = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/companion_gus"));
        SetParent(gus, group, false);
        SetScale(gus, 0.3f, 0.3f, 0.3f);
        SetPosition(gus, 0.43f, -1, 0);
        AddCapsuleCollider(gus, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        Gus_In_Cube gic = gus.AddComponent<Gus_In_Cube>();
		gic.comp = gus.GetComponent<Companion_Gus>();
		// gusQUADAVIK is set on Gus only here.
		gic.gusQUADAVIK = true;
        // abril
        GameObject cea = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/cx_cal12_abril"));
        SetParent(cea, group, false);
        SetScale(cea, 0.24f, 0.24f, 0.24f);
        SetPosition(cea, 0.33f, -1, -0.56f);
        AddSphereCollider(cea, 0.96f, 0, 0.93f, 0);        
        // As with Sytaro_Hub, the static flag must be set before the component is added.
        Abril_Hub.fromHub = false;
        cea.AddComponent<Abril_Hub>();
        
        // moon
        GameObject moon = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/moon"));
        SetParent(moon, group, false);
        SetScale(moon, 0.2f, 0.2f, 0.2f);
        SetPosition(moon, -0.55f, 0.73f, 1.78f);
        // star
        GameObject star = loader.bank.GetAsset<GameObject>("/Objects/star");
        // Eight local positions, one star each.
        List<Vector3> posStar = new List<Vector3>();
        posStar.Add(new Vector3(0, 0, 0));
        posStar.Add(new Vector3(-0.561f, 0, 0.314f));
        posStar.Add(new Vector3(-0.561f, 0.461f, 1.454f));
        posStar.Add(new Vector3(-0.27f, 0.461f, 2.93f));
        posStar.Add(new Vector3(0.325f, 0.461f, 2.061f));
        posStar.Add(new Vector3(0.76f, -0.03f, 2.54f));
        posStar.Add(new Vector3(-0.96f, 0.14f, 1.31f));
        posStar.Add(new Vector3(-1.24f, 0.43f, 2.47f));
        foreach (Vector3 p in posStar)
        {
            GameObject curStart = Object.Instantiate (star);
            SetParent(curStart, group, false);
            SetScale(curStart, 0.03f, 0.03f, 0.03f);
            SetPosition(curStart, p.x, p.y, p.z);
            Transform tSc = curStart.transform.Find("star_container");
            // Each copy loses its rainbow particles, star particle system and eyes under
            // star_container. The prefab must contain all three names, since a null result from
            // Find would throw on .gameObject.
            Object.Destroy(tSc.transform.Find("Particles_Rainbow").gameObject);
            Object.Destroy(tSc.transform.Find("Particle_System_Star").gameObject);
            Object.Destroy(tSc.transform.Find("star_eyes").gameObject);
            // Object.Destroy waits until the end of the frame, so GetChild(1) still counts the
            // root children as they were.
            Object.Destroy(curStart.transform.GetChild(1).gameObject);
        }
        // rocket
        GameObject rocket = Object.Instantiate (loader.bank.GetAsset<GameObject>("/Objects/rocket_val"));
        SetParent(rocket, group, false);
        SetScale(rocket, 0.5f, 0.5f, 0.5f);
        SetPosition(rocket, 0, -0.7f, 0.6f);
		SetRotation(rocket, 0, 180, 0); 
        // Rocket_Val is added before the BoxCollider, so the collider does not yet exist during
        // its Awake.
        rocket.AddComponent<Rocket_Val>();
		rocket.AddComponent<BoxCollider>(); 
        return group;
		
	}
}
