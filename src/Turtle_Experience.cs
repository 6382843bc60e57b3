/*
 * Sets up the turtle letter experience. Awake picks the word and its letter. GetCharacter clones
 * the turtle model and wires a Turtle behaviour and a water background to it. GetEnvironment
 * clones the scene, strips the AR-only pieces outside AR and attaches the ambient sound.
 */
using UnityEngine;

public class Turtle_Experience : Letter
{
  public void Awake()
	{
    wordId = "turtle";
    // Takes the first element of the text name as an uppercase string; an empty result makes the
    // index throw.
    cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

    IncrementYPosition(0.8f);

    SetWord(WORD_FROM.TEXT_CHARACTERS);
  }

  public GameObject GetCharacter(GameObject obj = null)
  {
    GameObject character = Instantiate(obj);

    SetScale(character, 1.6f, 1.6f, 1.6f);
    SetPosition(character, 0, -0.65f, 0);
    SetRotation(character, 0, 180, 0);

    // The collider goes on the COG joint, the same object that gets the Turtle component, while
    // the Animator stays on the clone's root.
    GameObject jointCOGBox = character.transform.Find("JOINTS/COG_joint").gameObject;
    AddSphereCollider(jointCOGBox, 0.3f);

    Turtle turtle = jointCOGBox.AddComponent<Turtle>();
    turtle.anim = character.GetComponent<Animator>();

    WaterBackgroundDisplay waterDisplay = character.AddComponent<WaterBackgroundDisplay>();
    waterDisplay.SetNameTrackable("cube_04_letter_t", 0);

    return character;
  }

  public GameObject GetEnvironment(GameObject obj = null)
  {
    GameObject environment = Instantiate(obj);
    
    SetScale(environment, 0.798f, 0.798f, 0.798f);
    SetPosition(environment, 0f, -0.62f, -0.01f);
    SetRotation(environment, 0, 180, 0);

    //Se não estiver em AR, desativa elementos que são exibidos somente no AR
    if(!DataController.instance.InStandardARMode()) {
      // Destroy only takes effect at the end of the frame, so GetChild(2) still finds the original
      // third child after child 1 has been queued for removal.
      Transform group = environment.transform.GetChild(2);
      Destroy(group.transform.GetChild(1).gameObject);
      Destroy(group.transform.GetChild(2).gameObject);
    }

    AudioClip ambientSound = environment.GetComponent<SoundsHandler>().GetSound("turtle_environment");
    SetAudioEnvironmenByClip(environment, ambientSound);

    return environment;
  }
}
