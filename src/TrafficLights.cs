using UnityEngine;

/// <summary>
/// Pedestrian traffic light of the road scene: walkTime seconds of walk light, then stopTime
/// seconds of stop light, over and over. While pedestrians may cross, cars stop at the walk lines.
/// </summary>
public class TrafficLights : MonoBehaviour
{
    public float walkTime = 5f;
    public float stopTime = 8f;
    public GameObject walkLight;
    public GameObject stopLight;

    bool walk;
    float timer;

    void Start()
    {
        SetWalk(false);
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
            SetWalk(!walk);
    }

    void SetWalk(bool w)
    {
        walk = w;
        timer = w ? walkTime : stopTime;
        if (walkLight != null) walkLight.SetActive(w);
        if (stopLight != null) stopLight.SetActive(!w);
    }

    public bool canCross()
    {
        return walk;
    }
}
