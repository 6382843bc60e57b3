/*
 * Builds the sand scene from two Resources prefabs under a new Group object and links the sand's
 * narration to the turtle it drives.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turtle_Sand_Experience : Letter
{
  public void Awake()
  {
    wordId = "turtle_sand";
    cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

    SetWord(WORD_FROM.TEXT_CHARACTERS);
  }

  public GameObject GetEnvironment()
  {
    AsyncExperienceLoader asyncLoader = GetComponentInParent<AsyncExperienceLoader>();

    GameObject group = new GameObject("Group");

    GameObject prefabSand = Instantiate(Resources.Load("AssetBundle/Objects/turtle_sand") as GameObject);
    SetParent(prefabSand, group, false);
    SetScale(prefabSand, 0.2f, 0.2f, 0.2f);
    SetPosition(prefabSand, -0.25f, -1f, 0.5f);
    SetRotation(prefabSand, 0f, 107.66f, 0f);

    GameObject prefabTurtle = Instantiate(Resources.Load("AssetBundle/Objects/turtle") as GameObject);
    SetParent(prefabTurtle, group, false);
    SetScale(prefabTurtle, 1.5f, 1.5f, 1.5f);
    SetPosition(prefabTurtle, 0.41f, -2.31f, 1.15f);
    SetRotation(prefabTurtle, 0f, 200f, 0f);

    // The link is made right after AddComponent and before Turtle_Sand.Start runs on a later
    // frame, so Run already has a turtle to call SetWalk on.
    Turtle_Sand turtleAudio = prefabSand.AddComponent<Turtle_Sand>();
    Turtle turtle = prefabTurtle.AddComponent<Turtle>();
    turtleAudio.turtle = turtle;

    return group;
  }
}
