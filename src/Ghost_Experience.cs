/*
 * Builds the ghost letter. Awake sets the word and its uppercased first character and passes -0.5
 * to IncrementYPosition. GetCharacter clones and places the ghost and adds a capsule collider for
 * taps, the Ghost behaviour and a WaterBackgroundDisplay tied to one marker name. GetEnvironment
 * clones the backdrop and starts an ambient clip.
 */
using UnityEngine;

public class Ghost_Experience : Letter
{
    public void Awake()
    {
        wordId = "ghost";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(-0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.8f, 0.8f, 0.8f);
        SetPosition(copy, 0.00f, 0f, 0.00f);
        SetRotation(copy, 0, -180, 0);


        AddCapsuleCollider(copy, new Vector3(0, 0.6f, 0), 0.6f, 1.6f, 1);
        copy.AddComponent<Ghost>();

        copy.AddComponent<WaterBackgroundDisplay> ().SetNameTrackable ("marker_jcs1_18_ghost", 1);

        return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 1.00f, 1.00f, 1.00f);
        SetPosition(copy, 0.000f, 0.000f, 0.000f);
        SetRotation(copy, 0f, 0f, 0f);

        SetAudioEnvironmenByClip(copy, copy.GetComponent<SoundsHandler>().GetSound("elephant_environment"));

        return copy;
    }
}
