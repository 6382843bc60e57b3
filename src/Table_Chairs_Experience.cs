/*
 * Sets up the table and chairs letter. Unlike the other letters, GetEnvironment takes no prefab:
 * it loads the table_chairs, table and chair assets from Resources, parents them under a new Group
 * object and returns that root. The table and chairs get colliders and tap behaviours, and
 * Table_Chairs on the first object plays its clip when it starts.
 */
using UnityEngine;

public class Table_Chairs_Experience : Letter {
    public void Awake() {
        wordId = "table_chairs";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader experienceLoader = GetComponentInParent<AsyncExperienceLoader>();

        GameObject group = new GameObject("Group");
        // Resources.Load returns null for a missing path, and Instantiate then throws, so all
        // three asset paths must exist.
        GameObject environment_chair = Instantiate(Resources.Load("AssetBundle/Objects/table_chairs") as GameObject);
        SetParent(environment_chair, group, false);
        SetScale(environment_chair, 1f, 1f, 1f);
        SetPosition(environment_chair, 0, 0f, 0);
        SetRotation(environment_chair, 0, 0, 0);

        GameObject table = Instantiate(Resources.Load("AssetBundle/Objects/table") as GameObject);
        SetParent(table, group, false);
        SetScale(table, 1.2f, 1.2f, 1.2f);
        SetPosition(table, 0f, -1f, 0);

        // The BoxCollider lets Table receive OnMouseDown taps.
        table.AddComponent<BoxCollider>();
        table.AddComponent<Table>();

        // The three chairs share scale and collider and differ only in position and in yaw of 180,
        // 120 and -120 degrees, each 120 apart.
        GameObject chair1 = Instantiate(Resources.Load("AssetBundle/Objects/chair") as GameObject);
        SetParent(chair1, group, false);
        SetScale(chair1, 0.7f, 0.7f, 0.7f);
        SetPosition(chair1, 0f, -1f, 1.2f);
        SetRotation(chair1, 0, 180f, 0);
        AddBoxCollider(chair1, 0.7f, 1.37f, 1f, new Vector3(0f, 0.58f, 0f));
        chair1.AddComponent<Chair>();

        GameObject chair2 = Instantiate(Resources.Load("AssetBundle/Objects/chair") as GameObject);
        SetParent(chair2, group, false);
        SetScale(chair2, 0.7f, 0.7f, 0.7f);
        SetPosition(chair2, -1.17f, -1f, 0.5f);
        SetRotation(chair2, 0, 120f, 0);
        AddBoxCollider(chair2, 0.7f, 1.37f, 1f, new Vector3(0f, 0.58f, 0f));
        chair2.AddComponent<Chair>();

        GameObject chair3 = Instantiate(Resources.Load("AssetBundle/Objects/chair") as GameObject);
        SetParent(chair3, group, false);
        SetScale(chair3, 0.7f, 0.7f, 0.7f);
        SetPosition(chair3, 1.12f, -1f, 0.38f);
        SetRotation(chair3, 0, -120f, 0);
        AddBoxCollider(chair3, 0.7f, 1.37f, 1f, new Vector3(0f, 0.58f, 0f));
        chair3.AddComponent<Chair>();


        environment_chair.AddComponent<Table_Chairs>();
        
        
        return group;
    }

}
