/*
 * Builds a classroom scene. The given prefab becomes a root named "Group" lowered by one unit.
 * Chairs, the Rosario Vera teacher, a blackboard and three companions are loaded from the parent
 * AsyncExperienceLoader's asset bank and parented under it with hand-tuned scale, position and Y
 * rotation.
 */
using UnityEngine;

public class Rosario_Vera_Scene_1_Experience : Letter
{
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject group = Instantiate(obj) as GameObject;
        group.name = "Group";
        SetPosition(group,0f,-1f,0f);

        // Requires an AsyncExperienceLoader on this object or a parent, because its bank supplies
        // every piece below.
        AsyncExperienceLoader a = GetComponentInParent<AsyncExperienceLoader>();

        // All three chairs share this one asset path and differ only in placement.
        string path_chair = "/Objects/chair";

        //Pupitre 1
        GameObject chair = Instantiate(a.bank.GetAsset<GameObject>(path_chair)) as GameObject;
        SetParent(chair, group, false);
        SetScale(chair, 0.3f, 0.3f, 0.3f);
        SetPosition(chair, -0.31f, 0f, -0.45f);
        SetRotation(chair, 0f, 17f, 0f);

        //Pupitre 2
        GameObject chair2 = Instantiate(a.bank.GetAsset<GameObject>(path_chair)) as GameObject;
        SetParent(chair2, group, false);
        SetScale(chair2, 0.3f, 0.3f, 0.3f);
        SetPosition(chair2, 0.18f, 0f, -0.45f);
        SetRotation(chair2, 0f, -12.7f, 0f);

        //Pupitre 3
        GameObject chair3 = Instantiate(a.bank.GetAsset<GameObject>(path_chair)) as GameObject;
        SetParent(chair3, group, false);
        SetScale(chair3, 0.3f, 0.3f, 0.3f);
        SetPosition(chair3, 0.52f, 0f, -0.034f);
        SetRotation(chair3, 0f, -78.22f, 0f);

        // Cleared before Rosario is instantiated so that her Start, which runs later, takes the
        // non-hub greeting path.
        Rosario_Vera.fromHub = false;
        
        //rosario_vera
        GameObject rosario = Instantiate(a.bank.GetAsset<GameObject>("/Objects/rosario_vera")) as GameObject;
        SetParent(rosario, group, false);
        // Rosario is placed through her transform directly instead of the helpers, and her
        // rotation is left unchanged.
        rosario.transform.localPosition = new Vector3(-0.24f, 0f,  0.36f);
        rosario.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

        //rosario_vera_blackboard
        GameObject blackboard = Instantiate(a.bank.GetAsset<GameObject>("/Objects/rosario_vera_blackboard")) as GameObject;
        SetParent(blackboard, group, false);
        SetScale(blackboard, 0.42f, 0.42f, 0.42f);
        SetPosition(blackboard, 0.31f, 0f, 0.57f);
        SetRotation(blackboard, 0f, 0f, 0f);

        //rosario_vera_companion
        GameObject c1 = Instantiate(a.bank.GetAsset<GameObject>("/Objects/rosario_vera_companion")) as GameObject;
        // The names c1 to c3 tell the three identical companion clones apart.
        c1.name = "c1";
        SetParent(c1, group, false);
        SetScale(c1, 0.25f, 0.25f, 0.25f);
        SetPosition(c1, -0.272f,0.1f, -0.3f);
        SetRotation(c1, 0f, 21.72f, 0f);

        GameObject c2 = Instantiate(a.bank.GetAsset<GameObject>("/Objects/rosario_vera_companion")) as GameObject;
        c2.name = "c2";
        SetParent(c2, group, false);
        SetScale(c2, 0.25f, 0.25f, 0.25f);
        SetPosition(c2, 0.13f, 0.1f, -0.3f);
        SetRotation(c2, 0f, -22.43f, 0f);

        GameObject c3 = Instantiate(a.bank.GetAsset<GameObject>("/Objects/rosario_vera_companion")) as GameObject;
        c3.name = "c3";
        SetParent(c3, group, false);
        SetScale(c3, 0.25f, 0.25f, 0.25f);
        SetPosition(c3, 0.37f, 0.1f, 0.015f);
        SetRotation(c3, 0f, -75.87f, 0f);


        return group;
    }
}
