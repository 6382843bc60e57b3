/*
 * Builds the cover scene under a new root object named Group and returns that root to the caller.
 * The root holds two copies of one cloud prefab, the cover model taken from the parent loader's
 * asset bank, and a particle effect, each parented under it with its own scale, position and
 * rotation.
 */
using UnityEngine;

public class Cover_BN3 : Letter
{
    #region GetEnvironment
    public GameObject GetEnvironment()
    {
        // Requires an AsyncExperienceLoader on a parent, since its bank supplies the cover model.
        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();        
        GameObject auxObject = new GameObject("Group");

        // Loaded once and cloned twice; the clouds differ only in name and position.
        Object asset = Resources.Load("Prefabs/CX/Elements/cover_tln1_clouds");

        GameObject cloud1 = Instantiate(asset) as GameObject;
        SetParent(cloud1, auxObject, false);
        cloud1.name = "C1";
        SetScale(cloud1, 0.05f, 0.05f, 0.05f);
        SetPosition(cloud1, 0.3f, -0.45f, -0.44f);
        SetRotation(cloud1, -90, 0, -30);

        GameObject cloud2 = Instantiate(asset) as GameObject;
        SetParent(cloud2, auxObject, false);
        cloud2.name = "C2";
        SetScale(cloud2, 0.05f, 0.05f, 0.05f);
        SetPosition(cloud2, 0.65f, -0.63f, 0.36f);
        SetRotation(cloud2, -90, 0, -30);

        GameObject cover = Instantiate(loader.bank.GetAsset<GameObject>("/Objects/cover_bn3_ar"));
        SetParent(cover, auxObject, false);
        SetScale(cover, 0.1f, 0.1f, 0.1f);
        SetPosition(cover, 0f, -1, 0f);
        SetRotation(cover, 0, -270, 0);
        SetAudioEnvironment(cover, "Cube 2/Home/Home_Environment");

        GameObject particles = Instantiate(Resources.Load<GameObject>("Prefabs/CX/Elements/cover_particles_lights"));
        SetParent(particles, auxObject, false);
        SetPosition(particles, 0, -0.95f, 0);
        SetRotation(particles, 90, 0, 90);

        return auxObject;
    }
    #endregion
    
}
