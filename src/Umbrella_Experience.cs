/*
 * Builds the umbrella letter. The character gets a collider and the Umbrella behaviour, and its
 * SightWord child is moved out of it. The environment is an empty root that holds the ground, rain
 * and cloud clones.
 */
using UnityEngine;

public class Umbrella_Experience : Letter
{
  public void Awake()
	{
    wordId = "umbrella";
    cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

    IncrementYPosition(0.5f);

    SetWord(WORD_FROM.TEXT_CHARACTERS);
  }

  public GameObject GetCharacter(GameObject obj = null)
  {
    GameObject character = Instantiate(obj);

    SetPosition(character, 0, -0.3f, 0);
    SetRotation(character, 0, 180, 0);
    SetScale(character, 0.8f, 0.8f, 0.8f);

    // Unity sends OnMouseDown only to scripts on the collider's object, so the collider sits on
    // the same character object that receives Umbrella.
    AddSphereCollider(character, 0.68f, 0f, 0.68f);

    character.AddComponent<Umbrella>();

    GameObject SightWord = character.transform.Find("SightWord").gameObject;
    // Reparented to this object's parent without keeping its world placement, then moved to the
    // world origin, so the word no longer follows the character's transform.
    SightWord.transform.SetParent(gameObject.transform.parent, false);
    SightWord.transform.position = new Vector3(0, 0, 0);

    return character;
  }

  public GameObject GetEnvironment(GameObject obj = null)
  {
    GameObject environment = new GameObject();
    SetScale(environment, 1f, 1f, 1f);
    SetPosition(environment, 0f, -0.5f, 0f);
    SetRotation(environment, 0f, 0f, 0f);

    GameObject prefabGround = Instantiate(obj);
    SetParent(prefabGround, environment, false);
    SetScale(prefabGround, 0.0909f, 0.0909f, 0.0909f);
    SetPosition(prefabGround, 0f, -0.61f, 0f);
    SetRotation(prefabGround, 0f, 90, 0f);

    GameObject prefabRain = Instantiate(GetPrefab("Elements/Rain", "EX")) as GameObject;
    SetParent(prefabRain, environment, false);
    SetPosition(prefabRain, 0f, 1.3f, -0.16f);
    SetRotation(prefabRain, 180, 90, 180);

    GameObject prefabCloud = Instantiate(GetPrefab("Elements/Clouds_Airplane", "EX")) as GameObject;
    SetParent(prefabCloud, environment, false);
    SetScale(prefabCloud, 0.2f, 0.2f, 0.2f);
    SetPosition(prefabCloud, 0f, 1f, 0.1f);
    SetRotation(prefabCloud, 78f, 52f, 67.5f);

    return environment;
  }
}
