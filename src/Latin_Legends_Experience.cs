/*
 * Builds the legends scene under a new Group object. It holds the legends board from Resources,
 * with a Latin_Legends behaviour wired to its text and four buttons, plus a blackboard from the
 * parent AsyncExperienceLoader's bank.
 */
using UnityEngine;
using TMPro;

public class Latin_Legends_Experience : Letter
{

	public GameObject GetEnvironment()
	{

		// This needs an AsyncExperienceLoader on this object or a parent; without one, reading
		// a.bank below throws.
		AsyncExperienceLoader a = GetComponentInParent<AsyncExperienceLoader>();
		GameObject g = new GameObject("Group");

		GameObject npc = Instantiate(Resources.Load("AssetBundle/Objects/latin_legends") as GameObject);

		SetParent(npc, g, false);
		SetScale(npc, 0.5f, 0.5f, 0.5f);
		SetPosition(npc, -1.54f, -1f, -2.5f);
		SetRotation(npc, 0f, 0f, 0f);

        Latin_Legends l = npc.AddComponent<Latin_Legends>();
        l.tmp = l.transform.Find("TextBlackboard").GetComponent<TextMeshPro>();

        // Each button child must already carry Latin_Legends_Button; this gives it the behaviour
        // it calls on click.
        npc.transform.Find("B1").gameObject.GetComponent<Latin_Legends_Button>().ll = l;
        npc.transform.Find("B2").gameObject.GetComponent<Latin_Legends_Button>().ll = l;
        npc.transform.Find("B3").gameObject.GetComponent<Latin_Legends_Button>().ll = l;
        npc.transform.Find("B4").gameObject.GetComponent<Latin_Legends_Button>().ll = l;

        GameObject blackboard = Instantiate(a.bank.GetAsset<GameObject>("/Objects/blackboard"));

		SetParent(blackboard, g, false);
		SetScale(blackboard, 0.7f, 0.7f, 0.7f);
		SetPosition(blackboard, 0f, -1f, 0f);
		SetRotation(blackboard, 0f, -170f, 0f);

		return g;

	}

}
