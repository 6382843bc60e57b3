/*
 * Builds the AR content for this cover from the parent AsyncExperienceLoader's asset bank and from
 * Resources. GetCharacter assembles a "Group" root holding two elephants, a sun, three clouds, a
 * light particle effect and, in Eldalin mode, a rosario_vera model. GetEnvironment builds the
 * surrounding scene, and PutCanvas starts the vowel grid on the shared canvas. Every piece is
 * placed through the inherited SetParent, SetScale, SetPosition and SetRotation helpers.
 */
using UnityEngine;

public class Cover_TLN1 : Letter
{
    public void PutCanvas()
    {
        //display UI when detect the vocal
        AsyncExperienceLoader bankWrapper = GetComponentInParent<AsyncExperienceLoader>();
        // The grid plays this prompt clip through its intro source when that source is set.
        PleIQDataTrackable.canvasConverTLN1.GetComponent<Cover_TLN1_Grid>().Init(bankWrapper.bank.GetAsset<AudioClip>("Sounds/cover_tln1_select_vocals"));
    }

    public GameObject GetCharacter()
    {
        AsyncExperienceLoader bankWrapper = GetComponentInParent<AsyncExperienceLoader>();
        //Create character
        GameObject cubeGame = new GameObject("Group");
        SetPosition(cubeGame, 0, -1.1f, 0);

        GameObject prefabElephant = bankWrapper.bank.GetAsset<GameObject>("/Objects/elephant");

        // Both elephants come from one prefab and differ only in name, scale, position and facing;
        // each gets a sphere collider and an Elephant component.
        GameObject m1 = Instantiate(prefabElephant) as GameObject;
        m1.name = "E1";
        SetParent(m1, cubeGame, false);
        SetScale(m1, 1f, 1f, 1f);
        SetPosition(m1, -0.11f, 0.1f, -0.24f);
        SetRotation(m1, 0, 150.3f, 0f);
        AddSphereCollider(m1, 0.13f, 0f, 0.1f, 0.05f);
        m1.AddComponent<Elephant>();

        // Only E1 goes through this MatSwap call; E2 is left as instantiated.
        if (m1.transform.Find("ELEFANT_RIG").transform.Find("Elephant_GEO").transform.Find("group1").GetChild(0).gameObject != null)
        {
            m1.GetComponent<MatSwap>().SetMaterial(1);
        }

        GameObject m2 = Instantiate(prefabElephant) as GameObject;
        m2.name = "E2";
        SetParent(m2, cubeGame, false);
        SetScale(m2, 0.9f, 0.9f, 0.9f);
        SetPosition(m2, 0.2f, 0.1f, -0.19f);
        SetRotation(m2, 0, 203.7f, 0f);
        AddSphereCollider(m2, 0.13f, 0f, 0.1f, 0.05f);
        m2.AddComponent<Elephant>();

        //add Sun
        GameObject sun_container = new GameObject("ContainerSun");
        // The sun sits at the origin of its container, and the container carries the scale and
        // placement, so the sun itself only needs a zero position.
        GameObject sun = Instantiate(Resources.Load("Prefabs/CX/Elements/context_sun") as GameObject);
        SetParent(sun, sun_container, false);
        SetPosition(sun, 0, 0, 0);

        SetParent(sun_container, cubeGame, false);
        SetScale(sun_container, 0.18f, 0.18f, 0.18f);
        SetPosition(sun_container, 0.35f, 0.9f, 0.4f);

        // The cloud prefab is loaded once and instanced three times with the same 0.05 scale and
        // rotation, varying only in position.
        Object prefabCloud = Resources.Load("Prefabs/CX/Elements/cover_tln1_clouds");

        //Add cloud
        GameObject cloud1 = Instantiate(prefabCloud) as GameObject;
        cloud1.name = "C1";
        SetParent(cloud1, cubeGame, false);
        SetScale(cloud1, 0.05f, 0.05f, 0.05f);
        SetPosition(cloud1, -0.31f, 0.5f, 0.13f);
        SetRotation(cloud1, -90, 0, -30);

        GameObject cloud2 = Instantiate(prefabCloud) as GameObject;
        cloud2.name = "C2";
        SetParent(cloud2, cubeGame, false);
        SetScale(cloud2, 0.05f, 0.05f, 0.05f);
        SetPosition(cloud2, -0.04f, 0.5f, 0.68f);
        SetRotation(cloud2, -90, 0, -30);

        GameObject cloud3 = Instantiate(prefabCloud) as GameObject;
        cloud3.name = "C3";
        SetParent(cloud3, cubeGame, false);
        SetScale(cloud3, 0.05f, 0.05f, 0.05f);
        SetPosition(cloud3, 0.4f, 0.5f, 0.1f);
        SetRotation(cloud3, -90, 0, -30);

        //add lights animation
        var prefabCoverParticlesLights = Resources.Load<GameObject>("Prefabs/CX/Elements/cover_particles_lights");
        var particlesLights = Instantiate(prefabCoverParticlesLights);
        SetParent(particlesLights, cubeGame, false);
        SetPosition(particlesLights, 0, 0.17f, 0);

        if (DataController.instance.IsEnabledForEldalinMode())
        {
            // The static Rosario_Vera.fromHub flag is cleared before the instance is created.
            Rosario_Vera.fromHub = false;
            // create rosario_vera
            var rosario_vera_prefab = bankWrapper.bank.GetAsset<GameObject>("/Objects/rosario_vera");

            GameObject rosario_vera = Instantiate(rosario_vera_prefab) as GameObject;
            SetParent(rosario_vera, cubeGame, false);
            SetPosition(rosario_vera, -0.3f, 0.1f, -0.5f);
            SetScale(rosario_vera, 0.18f, 0.18f, 0.18f);
        }

        return cubeGame;
    }

    public GameObject GetEnvironment()
    {
        //Create environment
        GameObject prefabTln1 = Instantiate(GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("/Objects/cover_tln1_ar")) as GameObject;
        // The environment is scaled to 0.1, lowered one unit and reset to zero rotation, then its
        // audio is hooked up at the given child path.
        SetScale(prefabTln1, 0.1f, 0.1f, 0.1f);
        SetPosition(prefabTln1, 0, -1, 0);
        SetRotation(prefabTln1, 0, 0, 0);

        SetAudioEnvironment(prefabTln1, "Cube 1/Elephant/Elephant_Environment");

        return prefabTln1;
    }


}
