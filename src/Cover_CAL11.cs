/*
 * Builds a cover scene with a room, the preprocessed companion and one of three characters chosen
 * by the static typeCover, then asks the companion to play two seconds after Start. GetCharacter
 * fills cic, so it has to run before that delay ends for the companion to play.
 */
using System.Collections;
using UnityEngine;

public class Cover_CAL11 : Letter
{
    /// <summary>
    /// Only 1, 2 and 3 select a character asset and hub component; it must be set before
    /// GetCharacter is called.
    /// </summary>
    public static int typeCover;
    private Companion_In_Cube cic;

    public void Start()
    {
        StartCoroutine(PlayCompanion());
    }

    private IEnumerator PlayCompanion()
    {
        yield return new WaitForSeconds(2);
        if(cic != null) { cic.TouchPlayCoverCAL(); }
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
        GameObject g = new GameObject("Group");
        GameObject room = Instantiate(obj);
        SetParent(room, g, false);
        SetScale(room, 0.3f, 0.3f, 0.3f);
        SetPosition(room, 0, -0.6f, 0);
        SetRotation(room, 0, 180, 0);
        // Random.Range(0, 2) returns 0 or 1, so one of the room's first two children is shown at
        // random.
        room.transform.GetChild(Random.Range(0, 2)).gameObject.SetActive(true);

        GameObject companion = Instantiate(PleIQARController.instance.companionPreprocessed);
        companion.name = "Companion";
        SetParent(companion, g, false);
        SetScale(companion, 0.25f, 0.25f, 0.25f);
        SetPosition(companion, -0.223f, -0.975f, -0.24f);
        AddCapsuleCollider(companion, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        // Kept so that the delayed PlayCompanion call can reach this companion.
        cic = companion.AddComponent<Companion_In_Cube>();
        cic.modeCal = true;
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";
        string objName = "";
        if(typeCover == 1)
        {
            objName = "/Objects/cx_cal11_max"; 
        }
        else if(typeCover == 2)
        {
            objName = "/Objects/cx_cal12_abril";
        }
        else if(typeCover == 3)
        {
            objName = "/Objects/cx_cal20_rex";
        }
        GameObject ch = Instantiate(loader.bank.GetAsset<GameObject>(objName));
        SetParent(ch, g, false);
        SetScale(ch, 0.26f, 0.26f, 0.26f);
        SetPosition(ch, 0.247f, -0.975f, -0.108f);
        SetRotation(ch, 0, 191f, 0);
        AddSphereCollider(ch, 0.96f, 0, 0.93f, 0);
        // Each hub's static fromHub is cleared before AddComponent, so the flag is already false
        // when the new component starts.
        if(typeCover == 1)
        {
            Max_Hub.fromHub = false;
            ch.AddComponent<Max_Hub>();
        }
        else if(typeCover == 2)
        {
            Abril_Hub.fromHub = false;
            ch.AddComponent<Abril_Hub>();
        }
        else if(typeCover == 3)
        {
            Rex_Hub.fromHub = false;
            ch.AddComponent<Rex_Hub>();
        }

        return g;
    }
}
