/*
 * Builds the hot air balloon cover. Start plays a spoken prompt through a newly added AudioSource.
 * GetCharacter assembles a "Group" root with the balloon, two clouds, two companions, a balloon
 * cluster, light particles and, in Eldalin mode, rosario_vera, and GetEnvironment builds the
 * surrounding scene. Assets come from the parent AsyncExperienceLoader's bank, from Resources and,
 * for the companion, from PleIQARController. Pieces are placed through the inherited SetParent,
 * SetScale, SetPosition and SetRotation helpers.
 */
using UnityEngine;

public class Cover_TLN2 : Letter
{
    // Use this for initialization
    public void Start()
    {
        // Start adds the AudioSource itself, so the prompt needs no source set up in the scene.
        AudioSource balloon = gameObject.AddComponent<AudioSource>();
        balloon.clip = Resources.Load("Sounds/CX/Covers/TLN2/cover_tln2_touch_balloons") as AudioClip;
        balloon.Play();
    }


    public GameObject GetCharacter()
    {
        AsyncExperienceLoader bankWrapper = GetComponentInParent<AsyncExperienceLoader>();
        //Create character
        GameObject cubeGame = new GameObject("Group");
        SetPosition(cubeGame, 0, -1.1f, 0);

        //create hot air ballon
        GameObject prefabHotAirBalloonContainer = bankWrapper.bank.GetAsset<GameObject>("Prefabs/cover_tln2_hot_air_balloon_container");
        GameObject airBalloon = Instantiate(prefabHotAirBalloonContainer) as GameObject;
        airBalloon.name = "hotAirBalloon";
        SetParent(airBalloon, cubeGame, false);
        SetScale(airBalloon, 0.1f, 0.1f, 0.1f);
        SetPosition(airBalloon, -0.1f, 0.5f, 0.7f);

        //create clouds
        Object prefabCloud = Resources.Load("Prefabs/CX/Elements/cover_tln1_clouds");
        GameObject cloud1 = Instantiate(prefabCloud) as GameObject;
        cloud1.name = "C1";
        SetParent(cloud1, cubeGame, false);
        SetScale(cloud1, 0.03f, 0.03f, 0.03f);
        SetPosition(cloud1, -0.32f, 0.5f, 0.88f);
        SetRotation(cloud1, -90, 0, -30);

        GameObject cloud2 = Instantiate(prefabCloud) as GameObject;
        cloud2.name = "C2";
        SetParent(cloud2, cubeGame, false);
        SetScale(cloud2, 0.04f, 0.04f, 0.04f);
        SetPosition(cloud2, 0.3f, 0.5f, 0.9f);
        SetRotation(cloud2, -90, 0, -30);

        var trackableHandler = GetComponent<PleIQTrackableEventHandler>();
        // Both companions are made from this one preprocessed prefab; each gets an identical
        // capsule collider and a Companion_In_Cube with showTransformation off and typeCompanion
        // "Normal".
        var companionPrefab = PleIQARController.instance.companionPreprocessed;

        GameObject companion = Instantiate(companionPrefab);
        companion.name = "Companion";
        SetParent(companion, cubeGame, false);
        SetScale(companion, 0.13f, 0.13f, 0.13f);
        SetPosition(companion, 0.25f, 0.12f, -0.31f);
        AddCapsuleCollider(companion, new Vector3(0f, .9f, -0.1f), 0.7f, 1.6f, 1);
        var dragCompanion1 = companion.AddComponent<Companion_In_Cube>();
        dragCompanion1.showTransformation = false;
        dragCompanion1.typeCompanion = "Normal";

        //ading drag to compaanion in hot air ballom
        GameObject companion2 = Instantiate(companionPrefab);
        companion2.name = "Companion HotAirBalloon";


        // The second companion rides in the balloon: it is parented to balloon_base, found by this
        // child path, before being scaled, so its 0.6 applies inside the balloon's already scaled
        // hierarchy.
        GameObject IDFAirBalloon = airBalloon.transform.Find("cover_tln2_hot_air_balloon").transform.Find("balloon_base").gameObject;//balloon_base
        SetParent(companion2, IDFAirBalloon, false);
        SetScale(companion2, 0.6f, 0.6f, 0.6f);
        SetPosition(companion2, 0, -0.3f, 0f);
        AddCapsuleCollider(companion2, new Vector3(0f, .9f, -0.1f), 0.7f, 1.6f, 1);
        var dragCompanion2 = companion2.AddComponent<Companion_In_Cube>();
        dragCompanion2.showTransformation = false;
        dragCompanion2.typeCompanion = "Normal";

        //add balloons container
        GameObject balloonsContainer = Instantiate(bankWrapper.bank.GetAsset<GameObject>("Prefabs/cover_tln2_balloons_container")) as GameObject;
        SetParent(balloonsContainer, cubeGame, false);
        SetScale(balloonsContainer, 0.2f, 0.2f, 0.2f);
        SetPosition(balloonsContainer, 0, 0.45f, -0.05f);
        // The balloon cluster is turned half a turn about y and scaled 0.2.
        SetRotation(balloonsContainer, 0, -180, 0);

        //add lights animation
        var prefabCoverParticlesLights = Resources.Load<GameObject>("Prefabs/CX/Elements/cover_particles_lights");
        var particlesLights = Instantiate(prefabCoverParticlesLights);
        SetParent(particlesLights, cubeGame, false);
        SetPosition(particlesLights, 0, 0.17f, 0);

        if (DataController.instance.IsEnabledForEldalinMode())
        {
            // The static Rosario_Vera.fromHub flag is cleared before instancing, as in Cover_TLN1,
            // with the model placed at -0.06 on x instead.
            Rosario_Vera.fromHub = false;
            // create rosario_vera
            var rosario_vera_prefab = bankWrapper.bank.GetAsset<GameObject>("/Objects/rosario_vera");

            GameObject rosario_vera = Instantiate(rosario_vera_prefab) as GameObject;
            SetParent(rosario_vera, cubeGame, false);
            SetPosition(rosario_vera, -0.06f, 0.1f, -0.5f);
            SetScale(rosario_vera, 0.18f, 0.18f, 0.18f);
        }

        return cubeGame;
    }

    public GameObject GetEnvironment()
    {
        //Create environment
        GameObject prefabTln1 = Instantiate(GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("/Objects/cover_tln2_ar")) as GameObject;
        // Same placement as Cover_TLN1's environment, with the tln2 scene and the same audio child
        // path.
        SetScale(prefabTln1, 0.1f, 0.1f, 0.1f);
        SetPosition(prefabTln1, 0, -1, 0);
        SetRotation(prefabTln1, 0, 0, 0);

        SetAudioEnvironment(prefabTln1, "Cube 1/Elephant/Elephant_Environment");

        return prefabTln1;
    }
}
