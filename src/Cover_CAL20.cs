/*
 * Builds the cover with a room variant chosen by the static typeCover letter, the preprocessed
 * companion and the Rex character with its hub component, and returns them under one Group root.
 * Two seconds after Start, the companion built here is asked to play.
 */
using System.Collections;
using UnityEngine;

public class Cover_CAL20 : Letter
{
    public static char typeCover;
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
        SetPosition(room, 0, -1f, 0.3f);
        SetRotation(room, 0, 180, 0);
        // 'C' gives child 0, 'V' gives 1 and 'H' gives 2; other values fall back to 0.
        int i = 0;
        if(typeCover == 'C')
        {
            i = 0;
        }
        else if(typeCover == 'V')
        {
            i = 1;
        }
        else if(typeCover == 'H')
        {
            i = 2;
        }
        room.transform.GetChild(i).gameObject.SetActive(true);

        GameObject companion = Instantiate(PleIQARController.instance.companionPreprocessed);
        companion.name = "Companion";
        SetParent(companion, g, false);
        SetScale(companion, 0.25f, 0.25f, 0.25f);
        SetPosition(companion, -0.223f, -0.975f, -0.24f);
        AddCapsuleCollider(companion, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
        // Stored so the delayed PlayCompanion can reach it; if GetCharacter has not run by then,
        // nothing plays.
        cic = companion.AddComponent<Companion_In_Cube>();
        cic.modeCal = true;
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";
        string objName = "/Objects/cx_cal20_rex";
        GameObject ch = Instantiate(loader.bank.GetAsset<GameObject>(objName));
        SetParent(ch, g, false);
        SetScale(ch, 0.26f, 0.26f, 0.26f);
        SetPosition(ch, 0.247f, -0.975f, -0.108f);
        SetRotation(ch, 0, 191f, 0);
        AddSphereCollider(ch, 0.96f, 0, 0.93f, 0);
        Rex_Hub.fromHub = false;
        ch.AddComponent<Rex_Hub>();
        // Only 'C' adjusts the layout: the companion is raised to -0.75 and the room's z moves
        // from 0.3 to 0.16.
        if(typeCover == 'C')
        {
            SetPosition(companion, -0.26f, -0.75f, -0.24f);
            SetPosition(room, 0, -1f, 0.16f);
        }

        return g;
    }
}
