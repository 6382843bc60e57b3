/*
 * Builds the cover scene under one empty "Group" object and returns it. Cover, helmet, rocket,
 * moon and star prefabs come from the bank of the parent AsyncExperienceLoader, and the companion
 * is cloned from PleIQARController's preprocessed companion. The companion gets a capsule collider
 * and a Companion_In_Cube in VAL mode, and the helmet is attached inside its body hierarchy. Each
 * star is cloned from one template, placed from a fixed list of eight positions, and then has its
 * particle and eye children removed.
 */
using UnityEngine;

public class Cover_VAL : Letter
{
    public GameObject GetEnvironment()
    {
        // The object must sit under an AsyncExperienceLoader; if none is found, component is null
        // and the first bank access throws.
        AsyncExperienceLoader component = GetComponentInParent<AsyncExperienceLoader>();

        GameObject go = new GameObject("Group");

        //val
        GameObject valCover = Instantiate(component.bank.GetAsset <GameObject> ("/Objects/cover_val"));
        SetParent(valCover, go);
        SetScale(valCover, 1.0f, 1.0f, 1.0f);

        GameObject companion = Instantiate(PleIQARController.instance.companionPreprocessed);
        companion.name = "Companion";
        SetParent(companion, go);
        SetScale(companion, 0.25f, 0.25f, 0.25f);
        SetPosition(companion, -0.5f, -1f, -0.45f);
        AddCapsuleCollider(companion, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f, 1);

        Companion_In_Cube companionVAL = companion.AddComponent<Companion_In_Cube>();
        companionVAL.modeVAL = true;
        companionVAL.showTransformation = false;
        companionVAL.typeCompanion = "Normal";

        GameObject spaceHelmet = Instantiate(component.bank.GetAsset <GameObject> ("/Objects/spacehelmet"));
        // The companion prefab must contain Companion_Container/Body_Controller/Body, because a
        // missing node makes Find return null and the next .transform throws. Parenting to Body
        // makes the helmet follow that node.
        SetParent(spaceHelmet, companion.transform.Find("Companion_Container").transform.Find("Body_Controller").transform.Find("Body").gameObject);
        SetScale(spaceHelmet, 1.0f, 1.0f, 1.0f);
        SetPosition(spaceHelmet, 0.0f, 0.812f, 0.0f);
        SetRotation(spaceHelmet, 6.0f, -5.5f, -0.82f);

        GameObject rocket = Instantiate(component.bank.GetAsset <GameObject> ("/Objects/rocket_val"));
        SetParent(rocket, go);
        SetScale(rocket, 0.7f, 0.7f, 0.7f);
        SetPosition(rocket, 0.0f, -0.7f, 0.27f);
        SetRotation(rocket, 0.0f, -180.0f, 0.0f);
        rocket.AddComponent<Rocket_Val>();
        rocket.AddComponent<BoxCollider>();

        GameObject moon = Instantiate(component.bank.GetAsset <GameObject> ("/Objects/moon"));
        SetParent(moon, go);
        SetScale(moon, 0.2f, 0.2f, 0.2f);
        SetPosition(moon, 0.5f, 0.7f, 0.67f);

        // This is the prefab itself, not an instance, so the loop clones it each time and the
        // template is never changed or destroyed.
        GameObject go_s = component.bank.GetAsset <GameObject> ("/Objects/star");

        // One star is spawned per entry, so adding a position adds a star. The values are local
        // positions inside the group.
        System.Collections.Generic.List <Vector3> pos_s = new System.Collections.Generic.List <Vector3> ();
        pos_s.Add(new Vector3(0f, 0f, 0f));
        pos_s.Add(new Vector3(-0.56f, 0f, 0.35f));

        pos_s.Add(new Vector3(-1.15f, -0.54f, -0.27f));
        pos_s.Add(new Vector3(-1f, 0.46f, 0.6f));
        pos_s.Add(new Vector3(0.33f, 0.46f, 0.83f));
        pos_s.Add(new Vector3(0.85f, -0.14f, 0.40f));
        pos_s.Add(new Vector3(-0.9f, 0.14f, 0.85f));
        pos_s.Add(new Vector3(1.3f, -0.5f, 0f));

        foreach (Vector3 _pos in pos_s)
        {
            GameObject star = Instantiate(go_s);
            SetParent(star, go);
            SetScale(star, 0.03f, 0.03f, 0.03f);
            SetPosition(star, _pos.x, _pos.y, _pos.z);

            // Destroy takes effect at the end of the frame, so the child lookups and the GetChild
            // index below still see the star's full original hierarchy.
            Transform star_c = star.transform.Find("star_container");
            Destroy(star_c.transform.Find("Particles_Rainbow").gameObject);
            Destroy(star_c.transform.Find("Particle_System_Star").gameObject);
            Destroy(star_c.transform.Find("star_eyes").gameObject);
            // This removes the second direct child by index and so depends on the star prefab
            // keeping its child order.
            Destroy(star.transform.GetChild(1).gameObject);
        }

        return go;
    }
}
