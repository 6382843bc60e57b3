using UnityEngine;

public class Sytaro_Pronouns_Experience : Letter
{
    public void Awake()
    {
        wordId = "sytaro_pronouns";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.8f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader asyncExperienceLoader = GetComponentInParent<AsyncExperienceLoader>();

        GameObject group = new GameObject("Group"); 
        GameObject sytaroPronoun = Instantiate(Resources.Load("AssetBundle/Objects/sytaro_pronouns")) as GameObject;
        SetParent(sytaroPronoun, group, false);
        SetScale(sytaroPronoun, 0.8f, 0.8f, 0.8f);
        SetPosition(sytaroPronoun, 0f, 0f, 0f);
        SetRotation(sytaroPronoun, 0f, 0f, 0f);
        // Start reads sytaro (via Play and OnMouseDown). It is set further down in this same call,
        // before Start runs.
        Sytaro_Pronouns sytaroPronounCode = sytaroPronoun.AddComponent<Sytaro_Pronouns>();
        AddBoxCollider(sytaroPronoun, 1f, 2f, 1f);

        GameObject sytaro = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal30_sytaro")) as GameObject;
        SetParent(sytaro, group, false);
        SetScale(sytaro, 1f, 1f, 1f);
        SetPosition(sytaro, 0f, -1f, 0f);
        SetRotation(sytaro, 0f, 180f, 0f);
        // Static flag. It is set before AddComponent so the new Sytaro_Hub's Awake already sees it
        // as false.
        Sytaro_Hub.fromHub = false;
        Sytaro_Hub sytaroHub = sytaro.AddComponent<Sytaro_Hub>();
        sytaroHub.onlyAnim = true;
        sytaroPronounCode.sytaro = sytaroHub;

        // Liz and Piti mirror each other at x = ±1.2 and stand slightly forward of Sytaro at z =
        // -1.
        GameObject liz = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal30_liz_sytaro")) as GameObject;
        SetParent(liz, group, false);
        SetScale(liz, 0.3f, 0.3f, 0.3f);
        SetPosition(liz, -1.2f, 0f, -1f);
        Liz lizTalk = liz.AddComponent<Liz>();
        // Each side character gets its own collider, separate from the central box on
        // sytaro_pronouns, so taps can land on it.
        AddBoxCollider(liz, 2f, 5f, 0.5f);

        GameObject piti = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal30_piti_sytaro")) as GameObject;
        SetParent(piti, group, false);
        SetScale(piti, 0.3f, 0.3f, 0.3f);
        SetPosition(piti, 1.2f, 0f, -1f);
        Piti pitiTalk = piti.AddComponent<Piti>();
        AddBoxCollider(piti, 2f, 5f, 0.5f);

        return group;
    }

}
