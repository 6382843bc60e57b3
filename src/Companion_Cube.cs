/*
 * Sets up the contents of a cube for an intelligence. CreateHub places the hub prefab under this
 * object and hands it the type and intelligence. GetCompanionPreprocessed then clones a companion
 * prefab and arranges it for that intelligence. INTER yields two half-scale copies under a new
 * "Companions" root, INTRA yields one copy plus a mirror parented to the cube, and any other value
 * yields one full-size copy. The intelligence is kept in a static field shared by every cube,
 * which CreateOutline later reads, so the most recent call decides which outline is loaded.
 */
using UnityEngine;

public class Companion_Cube : Letter {
    public static INTELLIGENCE intelligenceInCube;

    public GameObject GetCompanionPreprocessed(GameObject cPreprocessed, INTELLIGENCE inte, string type = "", bool addOutline = false, bool playNameIntelligence = true)
    {
        Debug.Log("<hub> GetCharacterPreprocessed() - " + inte + " " + type);
        intelligenceInCube = inte;

        this.CreateHub(inte, type, addOutline, playNameIntelligence);

        if (inte.Equals(INTELLIGENCE.INTER))
        {
            // New root object: the two clones are parented to it rather than to the cube, and it
            // is what the caller receives.
            GameObject parent = new GameObject("Companions");
            
            GameObject c1 = GameObject.Instantiate(cPreprocessed);
            c1.name = "Old";
            SetParent(c1, parent, false);
            SetScale(c1, .5f, .5f, .5f);
            // Opposite x offsets of 0.28 set the two copies side by side.
            SetPosition(c1, -.28f, .049f, 0);
            SetRotation(c1, 0, 180, 0);
            AddCapsuleCollider(c1, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f);
            c1.AddComponent<Companion_In_Cube>().typeCompanion = "Oldman";

            GameObject c2 = GameObject.Instantiate(cPreprocessed);
            c2.name = "Normal";
            SetParent(c2, parent, false);
            SetScale(c2, .5f, .5f, .5f);
            SetPosition(c2, .28f, .049f, 0);
            SetRotation(c2, 0, 180, 0);
            AddCapsuleCollider(c2, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f);
            c2.AddComponent<Companion_In_Cube>().typeCompanion = "Normal";

            return parent;
        }
        else if (inte.Equals(INTELLIGENCE.INTRA))
        {
            GameObject c = GameObject.Instantiate(cPreprocessed);
            Experience.SetLayer(c, 8);
            SetScale(c, .61f, .61f, .61f);
            SetPosition(c, .16f, .047f, -0.23f);
            SetRotation(c, 0, -34f, 0);

            c.AddComponent<Companion_In_Cube>().typeCompanion = "Normal";
            AddCapsuleCollider(c, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f);
            // Needs a child named Companion_Shadow; without it Find returns null and this line
            // throws.
            c.transform.Find("Companion_Shadow").gameObject.SetActive(false);
            
            GameObject m = GameObject.Instantiate(GetPrefab("Mirror/Mirror", "EX")) as GameObject;
            SetScale(m, .55f, .55f, .55f);
            SetPosition(m, -0.21f, .1f, .36f);
            SetRotation(m, 0, 150, 0);
            SetParent(m, this.gameObject, false);

            return c;
        }
        else
        {
            GameObject c = GameObject.Instantiate(cPreprocessed) as GameObject;
            SetScale(c, 1f, 1f, 1f);
            SetPosition(c, 0f, .047f, 0f);
            SetRotation(c, 0, 180, 0);
            AddCapsuleCollider(c, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f);
            // Here the companion type comes from the intelligence's slug rather than a fixed name.
            c.AddComponent<Companion_In_Cube>().typeCompanion = WelveLorInfo.instance.GetNameSlugIntelligence(inte);
            return c;
        }
    }

    public void CreateHub(INTELLIGENCE inte, string t, bool addOutline = false, bool playNameIntelligence = true)
    {
        Debug.Log("<hub> - CreateHub() " + inte + " " + t);
        GameObject createdHub = GameObject.Instantiate(GetPrefab("Cube In All/Hub", "EX")) as GameObject;

        // The rotate90 variant also moves the hub back 0.8 on z and tilts it 75 degrees on x.
        if (PleIQTrackableEventHandler.rotate90)
        {
            SetPosition(createdHub, 0f, -0.032f, -0.8f);
            SetParent(createdHub, this.gameObject, false);
            SetRotation(createdHub, 75, 0f, 0f);
        }
        else
        {
            SetPosition(createdHub, 0f, -0.032f, 0f);
            SetParent(createdHub, this.gameObject, false);
        }
         
        // The hub prefab must carry a HubGeneration component, otherwise the assignments below
        // throw.
        HubGeneration hg = createdHub.GetComponent<HubGeneration>();
        hg.hubType = t;
        hg.hubIntelligence = inte;
        intelligenceInCube = inte;
    }

    public void CreateOutline()
    {
        Debug.Log("<outline> - Adding outline");

        // The asset name gets the enum name appended, such as "Prefabs/HubOutlineINTER". It needs
        // an AsyncExperienceLoader with its bank on this object or a parent.
        GameObject createdOutline = (GameObject)GameObject.Instantiate(
                this.GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("Prefabs/HubOutline"+intelligenceInCube)
            );
   
        SetParent(createdOutline, this.gameObject, false);
        SetPosition(createdOutline, 0f, 0f, 0f);
    }
}
