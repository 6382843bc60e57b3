/*
 * Builds the pronouns group for this letter; there is no Awake, so cha and the word are not set
 * here. GetCharacter clones a root named Group that carries the Pronouns_CAL20 music, then creates
 * three characters from the asset bank of the enclosing AsyncExperienceLoader. Each character is
 * parented under the root, scaled to 0.55, placed at its own spot, turned 191 degrees, given a
 * sphere collider and given its hub behaviour. All three are switched to the pronouns mode only
 * after the whole group exists.
 */
using UnityEngine;

public class Pronouns_CAL20_Experience : Letter
{   
    public GameObject GetCharacter(GameObject obj = null) {
        GameObject objGame = (GameObject) Instantiate(obj);
        objGame.name = "Group";
        objGame.AddComponent<Pronouns_CAL20>();
        // GetComponentInParent searches this object and then its ancestors; the loader it finds
        // supplies the bank for all three models.
        AsyncExperienceLoader exp = GetComponentInParent<AsyncExperienceLoader>();
        /*MAX*/
        string assetPath = "/Objects/cx_cal11_max";
        GameObject maxCX = Instantiate(exp.bank.GetAsset<GameObject>(assetPath));
        SetParent(maxCX, objGame, false);
        SetScale(maxCX, 0.55f, 0.55f, 0.55f);
        SetPosition(maxCX, 0.6f, -0.97f, 0.4f);
        SetRotation(maxCX, 0f, 191f, 0);
        AddSphereCollider(maxCX, 0.96f, 0f, 0.93f, 0f);
        // fromHub is static and is set before AddComponent, so the value is already in place when
        // the new component's Awake runs, and it applies to every instance of that hub type.
        Max_Hub.fromHub = false;
        Max_Hub script = maxCX.AddComponent<Max_Hub>();
        /*ABRIL*/
        assetPath = "/Objects/cx_cal12_abril";
        GameObject abrilCX = Instantiate(exp.bank.GetAsset<GameObject>(assetPath));
        SetParent (abrilCX, objGame, false);
        SetScale(abrilCX, 0.55f, 0.55f, 0.55f);
        SetPosition(abrilCX, -0.67f, -0.97f, 0.33f);
        SetRotation(abrilCX, 0f, 191f, 0);
        AddSphereCollider(abrilCX, 0.96f, 0f, 0.93f, 0f);
        Abril_Hub.fromHub = false;
        Abril_Hub script2 = abrilCX.AddComponent<Abril_Hub>();
        /*REX*/
        assetPath = "/Objects/cx_cal20_rex";
        GameObject rexCX = Instantiate(exp.bank.GetAsset<GameObject>(assetPath));
        SetParent(rexCX, objGame, false);
        SetScale(rexCX, 0.55f, 0.55f, 0.55f);
        SetPosition(rexCX, -0.01f, -0.97f, -0.62f);
        SetRotation(rexCX, 0f, 191f, 0);
        AddSphereCollider(rexCX, 0.96f, 0f, 0.93f, 0f);
        Rex_Hub.fromHub = false;
        Rex_Hub script3 = rexCX.AddComponent<Rex_Hub>();
        // The mode is switched only after all three hubs have been added.
        script.SetModeCAL20Pronouns();
        script2.SetModeCAL20Pronouns();
        script3.SetModeCAL20Pronouns();
        return objGame;
    }
}
