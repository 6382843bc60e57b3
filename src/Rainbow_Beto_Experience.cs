/*
 * Builds the rainbow scene as one "Group" object: a backdrop carrying Rainbow_Beto for ambience, a
 * clickable rainbow with a box collider and Rainbow behaviour, and a Beto figure with a sphere
 * collider and Beto_Hub. All three prefabs are loaded from Resources.
 */
using UnityEngine;

public class Rainbow_Beto_Experience : Letter
{
    void Start()
    {
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader scene = GetComponentInParent<AsyncExperienceLoader>();

        var environment = new GameObject("Group");

        var rainbow_beto = Instantiate(Resources.Load("AssetBundle/Objects/rainbow_beto") as GameObject);
        SetParent(rainbow_beto, environment, false);
        SetScale(rainbow_beto, 0.5f, 0.5f, 0.5f);
        SetPosition(rainbow_beto, 0, -1f, -3f);
        SetRotation(rainbow_beto, 0, 0, 0);
        rainbow_beto.AddComponent<Rainbow_Beto>();


        var rainbow = Instantiate(Resources.Load("AssetBundle/Objects/rainbow") as GameObject);
        rainbow.name = "Rainbow";
        SetParent(rainbow, environment, false);
        SetScale(rainbow, 1.3f, 1.3f, 1.3f);
        SetPosition(rainbow, 0, 0f, 0.3f);
        SetRotation(rainbow, 0, 180, 0);
        rainbow.AddComponent<Rainbow>();
        AddBoxCollider(rainbow, 2, 1.5f, 0.1f,new Vector3(0,0.2f,0));


        var beto = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
        SetParent(beto, environment, false);
        SetScale(beto, 0.5f, 0.5f, 0.5f);
        SetPosition(beto, 0, -1f, 0);
        AddSphereCollider(beto, 0.96f, 0, 0.93f);

        // AddComponent runs Awake at once on an active object, so the static flag is set before
        // the new Beto_Hub starts.
        Beto_Hub.fromHub = false;
        var hubBeto = beto.AddComponent<Beto_Hub>();
        // The coroutine runs on this object, so it stops if this object is disabled or destroyed.
        StartCoroutine(hubBeto.ShowHello());

        return environment;
    }
}
