/*
 * Sets up the bamboo word, raised by 0.4, and builds a bamboo with its own ground hidden, a
 * capsule collider and the Bamboo behaviour. The environment is a copy of obj rotated -90 degrees
 * on Z. It gets a water cube loaded from Resources as a child and a looping clip from its own
 * SoundsHandler.
 */
using UnityEngine;

public class Bamboo_Experience: Letter
{

    public void Awake()
    {
        wordId = "bamboo";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;
        // obj needs a direct child named "ground"; otherwise Find returns null and this line
        // throws.
        character.transform.Find("ground").gameObject.SetActive(false);
        SetScale(character, 0.7f, 0.7f, 0.7f);
        SetPosition(character, 0, 0, 0);
        SetRotation(character, 0, 180, 0);
        AddCapsuleCollider(character, new Vector3(0, 0.8f, 0), 0.5f, 1.8f, 1);
        character.AddComponent<Bamboo>();
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 1.5f, 1.5f, 1.5f);
        SetPosition(environment, 0, -0.5f, 0);
        SetRotation(environment, 0,0 ,  -90);
        GameObject ground = Instantiate(Resources.Load("Prefabs/Cube 2/water_cube_hippopotamus")) as GameObject;
        SetParent(ground, environment, false);
        // Set on localScale directly, so the cube stays at 0.43 relative to the parent's 1.5
        // scale.
        ground.transform.localScale = new Vector3(0.43f, 0.43f, 0.43f);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("hippopotamus_environment"));
        return environment;
    }
}
