/*
 * Assembles a space-themed stand scene under a new Group object: the stand model, a floating
 * companion and Gus in space helmets, Saturn, Jupiter, a rocket, Earth, an alien ship and five
 * stars. Most objects get a MoveAndScale driven by two anchors, the stand's ap1 child and a point
 * placed at the object's own position. The clickable ones get a Stand_FIL_2024_Play with a clip
 * from the stand's SoundsHandler. The ap1 field is shared between GetEnvironment and SetP2, so it
 * has to be found before any SetP2 call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stand_FIL_2024_Experience : Letter
{
    /// <summary>
    /// Anchor child of the stand, shared by every MoveAndScale this class creates.
    /// </summary>
    private GameObject ap1;
    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader el = GetComponentInParent<AsyncExperienceLoader>();
        GameObject env = new GameObject("Group");

        GameObject stand = Instantiate(el.bank.GetAsset<GameObject>("/Objects/stand_mx_2024"));
        SetParent(stand, env, false);
        SetScale(stand, 0.1f, 0.1f, 0.1f);
        SetRotation(stand, 90, 0, 0);
        SetPosition(stand, 0, -1, 0);
        // Hides the stand's own Plane (1) child; the plane loaded next is parented under the stand
        // so it follows the stand's transform.
        stand.transform.Find("Plane (1)").gameObject.SetActive(false);       

        GameObject plane1 = Instantiate(Resources.Load("_new_wall_fil/new_plane")) as GameObject;
        SetParent(plane1, stand, false);
        SetScale(plane1, 2.403f, 0.802f, 0.539f);
        SetRotation(plane1, 90f, 423.909f, 242.539f);
        SetPosition(plane1, -1.793f, -0.201f, 0.63f);        

        // AddComponent runs Awake at once on an active object, so the soundsHandler used below for
        // companion_1 and the planet clips is already set by this component.
        Stand_FIL_2024 stand2024 = stand.AddComponent<Stand_FIL_2024>();

        // Must be found before the first SetP2 call, which passes ap1 into MoveAndScale.Set.
        ap1 = stand.transform.Find("ap1").gameObject;
        
        // FloatingEffect goes on this empty container rather than on the companion, which keeps
        // its own local offset inside it.
        GameObject cnt1 = new GameObject("ContainerCompanion");
        SetParent(cnt1, env, false);
        SetScale(cnt1, 0.5f, 0.5f, 0.5f);
        SetPosition(cnt1, 0.6f, -1.2f, 0.45f);
        SetRotation(cnt1, 90, 0, 11);
        FloatingEffect fe1 = cnt1.AddComponent<FloatingEffect>();
        fe1.amplitude = 2;
        fe1.speed = 3;

        // The companion is cloned from the controller's preprocessed instance, not from the asset
        // bank, and its shadow child is hidden.
        GameObject comp = Instantiate(PleIQARController.instance.companionPreprocessed);
        comp.name = "Companion";
        SetParent(comp, cnt1, false);
        SetScale(comp, 0.25f, 0.25f, 0.25f);
        SetPosition(comp, -0.5f, -1, -0.45f);
        AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        comp.transform.Find("Companion_Shadow").gameObject.SetActive(false);

        // Configured right after AddComponent, before the component's Start runs on a later frame.
        Companion_In_Cube c2 = comp.AddComponent<Companion_In_Cube>();
        c2.modeStandMX = true;
        c2.showTransformation = false;
        c2.typeCompanion = "Normal";

        GameObject spc1 = Instantiate(el.bank.GetAsset<GameObject>("/Objects/spacehelmet"));
        // The helmet is parented to the companion's Body node, so it moves with that body rather
        // than only with the container.
        SetParent(spc1, comp.transform.Find("Companion_Container").transform.Find("Body_Controller").transform.Find("Body").gameObject, false);
        SetScale(spc1, 1, 1, 1);
        SetPosition(spc1, 0, 0.812f, 0);
        SetRotation(spc1, 6f, -5.5f, -0.82f);
        spc1.transform.Find("companion_spacehelmet_model_v01").gameObject.transform.Find("space_helmet_glass_frame").gameObject.SetActive(true);

        // Called after the container is positioned, because SetP2 records the object's current
        // world position as its second anchor.
        SetP2(cnt1, env);
        c2.PlayAudioOut(stand2024.soundsHandler.GetSound("companion_1"), 1);

        GameObject cnt2 = new GameObject("ContainerGus");
        SetParent(cnt2, env, false);
        SetScale(cnt2, 0.5f, 0.5f, 0.5f);
        SetPosition(cnt2, -0.45f, -1, -0.13f);
        SetRotation(cnt2, 90, 0, -12);
        FloatingEffect fe2 = cnt2.AddComponent<FloatingEffect>();
        fe2.amplitude = 2;
        fe2.speed = 2;

        GameObject gus = Instantiate(el.bank.GetAsset<GameObject>("/Objects/companion_gus"));
        SetParent(gus, cnt2, false);
        SetScale(gus, 0.25f, 0.25f, 0.25f);
        SetPosition(gus, 0, 0, 0);
        AddCapsuleCollider(gus, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);

        Gus_In_Cube gus_In_Cube = gus.AddComponent<Gus_In_Cube>();
        gus_In_Cube.comp = gus.GetComponent<Companion_Gus>();
        gus_In_Cube.gusQUADAVIK = true;

        GameObject spc2 = Instantiate(el.bank.GetAsset<GameObject>("/Objects/spacehelmet"));
        // The helmet is attached to the jnt_spine_02 joint deep in Gus's rig, so it follows that
        // joint; renaming any node on this path makes Find return null.
        SetParent(spc2, gus.transform.Find("Gus Body").gameObject.transform.Find("companion_gus_model_animated").gameObject.transform.Find("grp_joints").gameObject.transform.Find("grp_jnt_scale").gameObject.transform.Find("jnt_root").gameObject.transform.Find("jnt_spine_01").gameObject.transform.Find("jnt_spine_02").gameObject, false);
        SetScale(spc2, 1, 1, 1);
        SetPosition(spc2, -1.2f, 0, 0);
        SetRotation(spc2, 90, 0, 90);
        spc2.transform.Find("companion_spacehelmet_model_v01").gameObject.transform.Find("space_helmet_glass_frame").gameObject.SetActive(true);

        SetP2(cnt2, env);

        GameObject saturn = Instantiate(el.bank.GetAsset<GameObject>("/Objects/saturn"));
        SetParent(saturn, env, false);
        SetScale(saturn, 0.1f, 0.1f, 0.1f);
        SetPosition(saturn, 0.55f, -0.91f, -0.17f);
        SetRotation(saturn, -3.96f, -83.78f, -47.9f);
        saturn.AddComponent<BoxCollider>();
        SetP2(saturn, env);
        SetAudioPlay(saturn, stand2024.soundsHandler.GetSound("saturn"));

        GameObject jupiter = Instantiate(el.bank.GetAsset<GameObject>("/Objects/jupiter"));
        SetParent(jupiter, env, false);
        SetScale(jupiter, 0.08f, 0.08f, 0.08f);
        SetPosition(jupiter, 0.65f, -1, 0.09f);
        SetRotation(jupiter, 1f, -82.7f, -88f);
        SetP2(jupiter, env);
        
        // Jupiter and the ship both get a RotateObject in the UP direction, at speed 15 here and
        // 25 for the ship.
        RotateObject ro = jupiter.AddComponent<RotateObject>();
        ro.speed = 15;
        ro.dirObj = RotateObject.DIRECTION.UP;
        jupiter.AddComponent<BoxCollider>();
        SetAudioPlay(jupiter, stand2024.soundsHandler.GetSound("jupiter"));

        GameObject rocket = Instantiate(el.bank.GetAsset<GameObject>("/Objects/rocket_val"));
        SetParent(rocket, env, false);
        SetScale(rocket, 0.1f, 0.1f, 0.1f);
        SetPosition(rocket, 0.3f, -0.72f, -0.13f);
        SetRotation(rocket, 264f, 100, -230f);
        SetP2(rocket, env);
        rocket.AddComponent<BoxCollider>();
        SetAudioPlay(rocket, stand2024.soundsHandler.GetSound("rocket"));

        GameObject planet = Instantiate(el.bank.GetAsset<GameObject>("/Objects/planet"));
        SetParent(planet, env, false);
        SetScale(planet, 0.1f, 0.1f, 0.1f);
        SetPosition(planet, -0.32f, -1, -0.17f);
        SetRotation(planet, 63, 102, 104);
        Destroy(GetComponent<Planet>());
        planet.transform.Find("earth").gameObject.transform.Find("earth_clouds_1").gameObject.SetActive(false);
        planet.transform.Find("earth").gameObject.transform.Find("earth_clouds_2").gameObject.SetActive(false);
        SetP2(planet, env);
        planet.AddComponent<BoxCollider>();
        SetAudioPlay(planet, stand2024.soundsHandler.GetSound("earth_planet"));

        GameObject cnt3 = new GameObject("ContainerAlienShip");
        SetParent(cnt3, env, false);
        SetScale(cnt3, 0.4f, 0.4f, 0.4f);
        SetPosition(cnt3, -0.6f, -0.87f, -0.08f);
        SetRotation(cnt3, 0, 0, 0);
        FloatingEffect fe3 = cnt3.AddComponent<FloatingEffect>();
        fe3.amplitude = 2;
        fe3.speed = 3;

        GameObject ship = Instantiate(el.bank.GetAsset<GameObject>("/Objects/ship_nave"));
        SetParent(ship, cnt3, false);
        SetScale(ship, 0.1f, 0.1f, 0.1f);
        SetPosition(ship, 0, 0, 0);
        SetRotation(ship, 66, 0, 10);
        // For the ship, SetP2 takes the container, so the MoveAndScale sits on the floating
        // container and not on the ship.
        SetP2(cnt3, env);

        RotateObject rs = ship.AddComponent<RotateObject>();
        rs.speed = 25;
        rs.dirObj = RotateObject.DIRECTION.UP;
        ship.AddComponent<BoxCollider>();
        SetAudioPlay(ship, stand2024.soundsHandler.GetSound("space_ship"));

        gus.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);

        // The bank asset is used only as a template; each star below is an Instantiate copy of it.
        GameObject star = el.bank.GetAsset<GameObject>("/Objects/star");
        
        List<Vector3> positions_star = new List<Vector3>();
        positions_star.Add(new Vector3(0.77f, -1f, 0f));
        positions_star.Add(new Vector3(0.30f, -1f, 0.26f));
        positions_star.Add(new Vector3(-0.6f, -1f, 0.08f));
        positions_star.Add(new Vector3(-0.46f, -0.89f, -0.2f));
        positions_star.Add(new Vector3(-0.72f, -0.98f, -0.2f));
        foreach (Vector3 p in positions_star)
        {
            GameObject star1 = Instantiate(star);
            SetParent(star1, env, false);
            SetScale(star1, 0.01f, 0.01f, 0.01f);
            SetRotation(star1, 90, 0, 0);
            SetPosition(star1, p.x, p.y, p.z);
            var star2 = star1.transform.Find("star_container");
            // Strips the particle effects, the eyes and the second child from each copy, leaving
            // the rest of the star in place.
            Destroy(star2.transform.Find("Particles_Rainbow").gameObject);
            Destroy(star2.transform.Find("Particle_System_Star").gameObject);
            Destroy(star2.transform.Find("star_eyes").gameObject);
            Destroy(star1.transform.GetChild(1).gameObject);
            MoveAndScale m1 = star1.AddComponent<MoveAndScale>();

            // Same anchor pairing as SetP2, written inline: the point copies the star's world
            // position after SetPosition has placed it.
            GameObject ap = new GameObject("point");
            SetParent(ap, env, false);
            ap.transform.position = new Vector3(star1.transform.position.x, star1.transform.position.y, star1.transform.position.z);
            m1.Set(ap1, ap);
        }

        return env;
    }

    /// <summary>
    /// Adds MoveAndScale to s and an empty point under group at s's current world position, then
    /// links ap1 and that point; the caller must have positioned s and set ap1 first.
    /// </summary>
    private void SetP2(GameObject s, GameObject group)
    {
        MoveAndScale m1 = s.AddComponent<MoveAndScale>();
        GameObject ap = new GameObject("point");
        SetParent(ap, group, false);
        ap.transform.position = new Vector3(s.transform.position.x, s.transform.position.y, s.transform.position.z);
        m1.Set(ap1, ap);
    }

    /// <summary>
    /// Attaches a Stand_FIL_2024_Play to o and gives it the clip to play.
    /// </summary>
    private void SetAudioPlay(GameObject o, AudioClip c)
    {
        Stand_FIL_2024_Play sfp1 = o.AddComponent<Stand_FIL_2024_Play>();
        sfp1.SetInfo(c);
    }
}
