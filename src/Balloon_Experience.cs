/*
 * Sets up the balloon word, raised by 0.4, and builds six balloons in one container plus a ground
 * environment. The first balloon is given its sphere collider and Balloon_AR, and the other five
 * are copies of it placed around the container. GetEnvironment wraps a copy of obj at 0.0909
 * scale, turned 90 degrees and lowered by 0.61, in a container named EnvironmentCity.
 */
using UnityEngine;

using System;

public class Balloon_Experience: Letter
{

    public void Awake()
    {
        wordId = "balloon";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject container = new GameObject("Container");
        GameObject character = Instantiate(obj) as GameObject;
        SetParent(character, container, false);
        SetScale(character, 0.1f, 0.1f, 0.1f);
        SetPosition(character, -0.77f, 0.78f, 0.23f);
        AddSphereCollider(character, 1f, 0, 0, 0);
        character.AddComponent<Balloon_AR>();

        // Each copy comes from the first balloon after it was configured, so it inherits that
        // balloon's sphere collider and components. Only the scale and position are set again.
        GameObject character2 = Instantiate(character) as GameObject;
        SetParent(character2, container, false);
        SetScale(character2, 0.1f, 0.1f, 0.1f);
        SetPosition(character2, -0.5f, 0.7f, -0.69f);
        character2.AddComponent<Balloon_AR>();

        GameObject character3 = Instantiate(character) as GameObject;
        SetParent(character3, container, false);
        SetScale(character3, 0.1f, 0.1f, 0.1f);
        SetPosition(character3, 0.84f, 0.78f, 0.2f);
        character3.AddComponent<Balloon_AR>();

        GameObject character4 = Instantiate(character) as GameObject;
        SetParent(character4, container, false);
        SetScale(character4, 0.1f, 0.1f, 0.1f);
        SetPosition(character4, 0.38f, 0.89f, 0.38f);
        character4.AddComponent<Balloon_AR>();

        GameObject character5 = Instantiate(character) as GameObject;
        SetParent(character5, container, false);
        SetScale(character5, 0.1f, 0.1f, 0.1f);
        SetPosition(character5, 0, 0.78f, -1.18f);
        character5.AddComponent<Balloon_AR>();

        GameObject character6 = Instantiate(character) as GameObject;
        SetParent(character6, container, false);
        SetScale(character6, 0.1f, 0.1f, 0.1f);
        // The sixth balloon sits near the centre, at the same height as the first.
        SetPosition(character6, -0.037f, 0.78f, 0);
        character6.AddComponent<Balloon_AR>();

        return container;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = new GameObject("EnvironmentCity");
        GameObject ground = Instantiate(obj) as GameObject;
        SetParent(ground, environment, false);
        SetScale(ground, 0.0909f, 0.0909f, 0.0909f);
        SetPosition(ground, 0, -0.61f, 0);
        SetRotation(ground, 0, 90, 0);
        return environment;
    }
}
