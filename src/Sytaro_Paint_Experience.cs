using UnityEngine;

public class Sytaro_Paint_Experience : Letter
{
    public void Awake()
    {
        wordId = "sytaro_paint";
        // Takes the first character of the word's text name, uppercased; an empty name throws
        // here.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.8f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader asyncExperienceLoader = GetComponentInParent<AsyncExperienceLoader>();

        GameObject group = new GameObject("Group"); 
        GameObject sytaroPaint = Instantiate(Resources.Load("AssetBundle/Objects/sytaro_paint")) as GameObject;
        SetParent(sytaroPaint, group, false);
        SetScale(sytaroPaint, 0.8f, 0.8f, 0.8f);
        SetPosition(sytaroPaint, 0f, 0f, 0f);
        SetRotation(sytaroPaint, 0f, 0f, 0f);
        Sytaro_Paint sytaroPaintCode = sytaroPaint.AddComponent<Sytaro_Paint>();
        AddSphereCollider(sytaroPaint, 1.5f, 0f, 0f, 0f);

        GameObject sytaro = Instantiate(Resources.Load("AssetBundle/Objects/cx_cal30_sytaro")) as GameObject;
        SetParent(sytaro, group, false);
        SetScale(sytaro, 1f, 1f, 1f);
        SetPosition(sytaro, 0.77f, -1f, 0f);
        SetRotation(sytaro, 0f, 180f, 0f);
        // Static flag. It is set before AddComponent because AddComponent runs the new Sytaro_Hub's
        // Awake at once, so the flag must already be false by then.
        Sytaro_Hub.fromHub = false;
        Sytaro_Hub sytaroHub = sytaro.AddComponent<Sytaro_Hub>();
        sytaroHub.onlyAnim = true;
        // Assigned in the same call as AddComponent, so the reference is in place before that
        // component's Start runs on a later frame.
        sytaroPaintCode.sytaro = sytaroHub;

        // These child names must match the model's hierarchy. Find returns null on a rename, and
        // the chained .transform then throws.
        Transform hand = sytaro.transform.Find("C30_Ch_animation").transform.Find("Ch_C30").transform.Find("hands");
        // Needs an AsyncExperienceLoader above this object, or the bank lookup throws.
        GameObject brush = Instantiate(asyncExperienceLoader.bank.GetAsset<GameObject>("/Objects/brush")) as GameObject; // já colocar ele como child do sytaro
        SetParent(brush, hand.gameObject, false);
        SetScale(brush, 0.5f, 0.5f, 0.5f);
        SetPosition(brush, -0.38f, 0.3f, -0.1f);
        SetRotation(brush, -35.7f, 181f, 10.2f);

        // The palette is moved out of the sytaro_paint instance onto the hand, so it follows the
        // hand animation. The transform values below are relative to the hand.
        GameObject palletPaint = sytaroPaint.transform.Find("PlanePalette").gameObject;
        SetParent(palletPaint, hand.gameObject, false);
        SetScale(palletPaint, 0.08f, 0.08f, 0.08f);
        SetPosition(palletPaint, 0.43f, 0.5f, 0.1f);
        SetRotation(palletPaint, 96f, 113f, 69.3f);

        GameObject easel = Instantiate(Resources.Load("AssetBundle/Objects/easel")) as GameObject;
        SetParent(easel, group, false);
        SetScale(easel, 1f, 1f, 1f);
        SetPosition(easel, -0.7f, -1f, 0f);
        SetRotation(easel, 0f, 154f, 0f);

        return group;
    }

}
