/*
 * Registers the snake word and builds the snake character and its environment from given prefabs.
 * The character keeps unit scale at the origin, turned 180° about Y, with a sphere collider and
 * the Snake behaviour. The environment is scaled and placed and gets its ambient clip from its own
 * SoundsHandler.
 */
using UnityEngine;

public class Snake_Experience : Letter
{
    public void Awake()
    {
        wordId = "snake";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject snake = Instantiate(obj) as GameObject;
        SetScale(snake, 1f, 1f, 1f);
        SetPosition(snake, 0f, 0f, 0f);
        SetRotation(snake, 0f, 180f, 0f);
        AddSphereCollider(snake, 0.7f, 0f, 0.5f, 0f);
        Snake _snake = snake.AddComponent<Snake>();
        return snake;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0f, 180f, 0f);
        SoundsHandler sound = environment.GetComponent<SoundsHandler>();
        SetAudioEnvironmenByClip(environment, sound.GetSound("nnandu_environment"));
        return environment;
    }

}
