/*
 * Coin behaviour: the light is turned off in the daytime Pets_1 variant. While playing with a
 * power-up active, a coin within 12 units moves at most 0.3 units per frame toward a point 0.3
 * above and ahead of the player.
 */
using UnityEngine;

public class KIN_VIS_Runner_Coin : MonoBehaviour
{
    Challenge_KIN_VIS_Runner_Pets_1 mainScript;
    public GameObject light;
    void Awake()
    {
        mainScript = Challenge_KIN_VIS_Runner_Pets_1.instance;
        if (mainScript.activitySlug == "KIN_VIS_Runner_Pets_1")
        {
            light.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(mainScript.gameStatus==Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing)
            if ((mainScript.powerUpActive) && (mainScript.IsNearPlayer(this.transform)))
        {
            Vector3 position = mainScript.player.transform.position;
            position.z += 0.3f;
            position.y += 0.3f;
            transform.position =
                Vector3.MoveTowards(transform.position, position, 0.3f);
        }
    }
}
