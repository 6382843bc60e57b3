/*
 * Builds the same cover as the other companion covers, but the character is always the Abril hub.
 * The static typeCover letter picks both the visible room variant and the final positions. Start
 * schedules the companion's play call two seconds later, reaching it through cic, which
 * GetCharacter sets.
 */
using System.Collections;
using UnityEngine;

public class Cover_CAL12 : Letter
{
    /// <summary>
    /// 'C', 'V' and 'H' are the recognised values; anything else shows room child 0 and keeps the
    /// default positions.
    /// </summary>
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
        cic = companion.AddComponent<Companion_In_Cube>();
        cic.modeCal = true;
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";
        string objName = "/Objects/cx_cal12_abril";
        GameObject ch = Instantiate(loader.bank.GetAsset<GameObject>(objName));
        SetParent(ch, g, false);
        SetScale(ch, 0.26f, 0.26f, 0.26f);
        SetPosition(ch, 0.247f, -0.975f, -0.108f);
        SetRotation(ch, 0, 191f, 0);
        AddSphereCollider(ch, 0.96f, 0, 0.93f, 0);
        // Cleared before the component is added so that its Start sees false.
        Abril_Hub.fromHub = false;
        ch.AddComponent<Abril_Hub>();
        // Per-letter placement overrides the defaults set above: 'C' moves both figures, while 'V'
        // and 'H' move only the companion.
        if(typeCover == 'C')
        {
            SetPosition(companion, -0.28f, -0.97f, -0.33f);
            SetPosition(ch, 0.24f, -0.97f, -0.33f);
        }
        else if(typeCover == 'V')
        {
            SetPosition(companion, -0.22f, -0.97f, 0.09f);
        }
        else if(typeCover == 'H')
        {
            SetPosition(companion, -0.37f, -0.83f, -0.09f);
        }

        return g;
    }
}
