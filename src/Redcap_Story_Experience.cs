/*
 * Builds the story scene as one "Group": the story prefab with a Redcap_Story, its text mesh and
 * four buttons wired to it, and a Redcap character linked to it as the object that plays its
 * clips.
 */
using UnityEngine;

public class Redcap_Story_Experience : Letter
{
    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader scene = GetComponentInParent<AsyncExperienceLoader>();

        var environment = new GameObject("Group");

        var redcap_story = Instantiate(Resources.Load("AssetBundle/Objects/redcap_story") as GameObject);
        SetParent(redcap_story, environment, false);
        SetScale(redcap_story, 0.7f, 0.7f, 0.7f);
        SetPosition(redcap_story, 1, -1, 0);
        SetRotation(redcap_story, 0, 180, 0);
        Redcap_Story rs = redcap_story.AddComponent<Redcap_Story>();
        // Transform.Find returns null when a child is missing, so a renamed Plane or textFloor
        // makes this line throw.
        rs.tmp = rs.transform.Find("Plane").transform.Find("textFloor").GetComponent<TMPro.TextMeshPro>();

        //Buttons
        var buttons = redcap_story.transform.Find("Buttons");

        // Buttons are added in B1 to B4 order because Run reveals buttons[0] to buttons[3] in that
        // order; each button object must already carry a Redcap_Story_Button.
        GameObject b1 = buttons.transform.Find("B1").gameObject;
        rs.buttons.Add(b1);
        b1.GetComponent<Redcap_Story_Button>().redcap_story = rs;

        GameObject b2 = buttons.transform.Find("B2").gameObject;
        rs.buttons.Add(b2);
        b2.GetComponent<Redcap_Story_Button>().redcap_story = rs;

        GameObject b3 = buttons.transform.Find("B3").gameObject;
        rs.buttons.Add(b3);
        b3.GetComponent<Redcap_Story_Button>().redcap_story = rs;

        GameObject b4 = buttons.transform.Find("B4").gameObject;
        rs.buttons.Add(b4);
        b4.GetComponent<Redcap_Story_Button>().redcap_story = rs;

        // RedCap
        var redCapGO = Instantiate(Resources.Load("AssetBundle/Objects/redcap") as GameObject);
        // On an active object Redcap.Awake runs here and creates its audio source; rs.redcap is
        // set in the same frame, before Redcap_Story.Start starts Run.
        Redcap redCap = redCapGO.AddComponent<Redcap>();
        rs.redcap = redCap;

        SetParent(redCapGO, environment, false);
        SetScale(redCapGO, 0.7f, 0.7f, 0.7f);
        SetPosition(redCapGO, 0.77f, -1, 0);
        SetRotation(redCapGO, 0, 180, 0);

        return environment;
    }
}
