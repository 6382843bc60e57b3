/*
 * Builds the unicorn letter. The clone is scaled up during an AR challenge and gets a box collider
 * and the Unicorn behaviour on its spine joint. The environment is a scaled and rotated clone.
 */
using UnityEngine;

public class Unicorn_Experience : Letter
{
  public void Awake()
	{
    wordId = "unicorn";
    cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

    IncrementYPosition(0.8f);

    SetWord(WORD_FROM.TEXT_CHARACTERS);
  }

  public GameObject GetCharacter(GameObject obj = null)
  {
    GameObject character = Instantiate(obj);
    
    if (PleIQARController.arInChallenge) {
        SetScale(character, 1.5f, 1.5f, 1.5f);
    } else {
      SetScale(character, 0.97f, 0.97f, 0.97f);
    }
    SetPosition(character, 0, 0, 0);
    
    SetRotation(character, 0, 180, 0);

    // The collider and Unicorn share this object so clicks on the body reach Unicorn.OnMouseDown;
    // Unicorn then looks three parents up for its sounds.
    GameObject body = character.transform.Find("JOINTS").gameObject.transform.Find("COG").gameObject.transform.Find("Spine_joint2").gameObject;

    BoxCollider bodyCollider = body.AddComponent<BoxCollider>();
    bodyCollider.center = new Vector3(0, -0.2f, 0f);
    bodyCollider.size = new Vector3(1.2f, 1.2f, 0.4f);

    body.AddComponent<Unicorn>();

    return character;
  }

  public GameObject GetEnvironment(GameObject obj = null)
  {
    GameObject environment = Instantiate(obj);

    SetScale(environment, 0.2f, 0.2f, 0.2f);
    SetPosition(environment, 0.24f, -0.2f, -0.16f);
    SetRotation(environment, -90f, 150, 0f);

    return environment;
  }

}
