/*
 * GetCharacter turns the given prefab into a "Group" root at y -1 and places a diplodocus and the
 * rosario_vera character inside it, both instantiated from the bank of the AsyncExperienceLoader
 * in this object's parents.
 */
using UnityEngine;

public class Diplodocus_Experience : Letter
{
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject group = Instantiate(obj);
        group.name = "Group";
        SetPosition(group, 0f, -1f, 0f);

        AsyncExperienceLoader asyncExpLoad = GetComponentInParent<AsyncExperienceLoader>();

        string datapath = "/Objects/diplodocus";

        GameObject dinosaurio = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>(datapath));
        SetParent(dinosaurio, group, false);
        SetScale(dinosaurio, 0.3f, 0.3f, 0.3f);
        SetPosition(dinosaurio, -0.31f, 0f, -0.45f);
        SetRotation(dinosaurio, 0f, 17f, 0f);

        // Set before the rosario_vera prefab is instantiated, so any component on the new copy
        // that reads this static flag in its Awake already sees false.
        Rosario_Vera.fromHub = false;
        GameObject verita = Instantiate(asyncExpLoad.bank.GetAsset<GameObject>("/Objects/rosario_vera"));
        SetParent(verita, group, false);
        verita.transform.localPosition = new Vector3(-0.24f, 0, 0.36f);
        verita.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

        return group;
    }
}
