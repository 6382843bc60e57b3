/*
 * Sets up the Uranus letter: the clone is raised, turned 60 degrees and given the empty Uranus
 * behaviour plus a water background tied to a named trackable.
 */
using UnityEngine;

public class Uranus_Experience : Letter
{
  public void Awake()
	{
    wordId = "uranus";
    cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

    IncrementYPosition(0.6f);

    SetWord(WORD_FROM.TEXT_CHARACTERS);
  }

  public GameObject GetCharacter(GameObject obj = null)
  {
    GameObject character = Instantiate(obj);

    SetScale(character, 1f, 1f, 1f);
    SetPosition(character, 0, 0.8f, 0);
    SetRotation(character, 0, 60, 0);

    Uranus uranus = character.AddComponent<Uranus>();

    WaterBackgroundDisplay waterDisplay = character.AddComponent<WaterBackgroundDisplay>();
    waterDisplay.SetNameTrackable("marker_jcs2_49_uranus", 1);

    return character;
  }
}
