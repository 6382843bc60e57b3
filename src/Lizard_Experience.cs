/*
 * Sets up the lizard letter. Awake picks the word id, takes the first letter of its text name, and
 * sets up the word. GetCharacter instantiates and places the prefab, then puts the collider and
 * the Lizard behaviour on the rig's COG joint. It also starts the environment clip and hides the
 * cube mask outside standard AR mode.
 */
using UnityEngine;

public class Lizard_Experience : Letter
{
    public void Awake()
    {
        // FromMX selects "chameleon" instead of "lizard"; cha becomes the uppercased first
        // character of that entry's name.
        if (DataController.instance.FromMX())
        {
            wordId = "chameleon";
        } 
        else
        {
            wordId = "lizard";
        }
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;

        SetScale(PreFab, 1.454f, 1.454f, 1.454f);
        SetPosition(PreFab, 0.01f, -0.61f, 0.02f);
        SetRotation(PreFab, 0, 270, 0);

        // Each Find in this chain must succeed or the next call throws; Lizard's Start walks back
        // up these four levels to PreFab.
        var cogJoint = PreFab.transform.Find("Lizard").transform.Find("CHAMeLEON_RIG").transform.Find("JOINTS").transform.Find("COG_Joint").gameObject;
        AddCapsuleCollider(cogJoint, new Vector3(-0.15f, 0.1f, 0f), 0.3f, 1.1f, 0);
        cogJoint.AddComponent<Lizard>();
        SoundsHandler s = PreFab.GetComponent<SoundsHandler>();
        SetAudioEnvironmenByClip(PreFab, s.GetSound("lizard_environment"));

        if (!DataController.instance.InStandardARMode())
        {
            // Outside standard AR mode the cube mask child is hidden.
            PreFab.transform.Find("pleiq_cube_mask").gameObject.SetActive(false);
        }
        return PreFab;
    }
}
