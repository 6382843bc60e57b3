/*
 * Builds the airplane scene for the word "airplane". Awake sets the word and its uppercase first
 * letter and raises the label. GetCharacter wraps a copy of the model in a tilted container with a
 * box collider and the Airplane behaviour. GetEnvironment adds clouds, a looping idle sound and
 * one of two ground setups. GetEnvironment reads soundsHandlerAirplane, which only GetCharacter
 * assigns, so GetCharacter has to run first.
 */
using UnityEngine;

public class Airplane_Experience: Letter
{
    private SoundsHandler soundsHandlerAirplane;

    private void Awake()
    {
        wordId = "airplane";
        // Takes the first character of the name returned for the word id and uppercases it.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        IncrementZPosition(1.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject imageContainer = new GameObject();
        // In a challenge the container is 1.3 times larger; the position and tilt below apply in
        // both cases.
        if(PleIQARController.arInChallenge)
        {
            SetScale(imageContainer, 1.3f, 1.3f, 1.3f);
        } else
        {
            SetScale(imageContainer, 1f, 1f, 1f);
        }
        SetPosition(imageContainer, 0, 0.68f, 0);
        SetRotation(imageContainer, 10, 0, 10);
        GameObject character = Instantiate(obj);
        SetScale(character, 1f, 1f, 1f);
        SetParent(character, imageContainer, false);
        AddBoxCollider(character, 1f, 0.8f, 1f);
        character.AddComponent<Airplane>();
        // Kept so that GetEnvironment can take the idle clip from the character's SoundsHandler.
        soundsHandlerAirplane = character.GetComponent<SoundsHandler>();
        return imageContainer;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject container = new GameObject("EnvironmentCity");
        GameObject cloud = Instantiate(GetPrefab("Elements/Clouds_Airplane", "EX")) as GameObject;
        SetParent(cloud, container, false);
        SetScale(cloud, 0.2f, 0.2f, 0.2f);
        SetPosition(cloud, 0.3f, 0.39f, 0.1f);
        SetRotation(cloud, -90f, 150f, 0f);
        // The looping sound is placed on the container, so it plays for as long as the environment
        // exists, at 0.6 volume.
        AudioSource sound = container.AddComponent<AudioSource>();
        sound.clip = soundsHandlerAirplane.GetSound("airplane_idle");
        sound.loop = true;
        sound.volume = 0.6f;
        sound.Play();
        // A ground whose name contains "airplane" gets scale 0.0909 and a +90 degree turn. Any
        // other ground gets scale 6.528, a small forward offset and a -90 degree turn.
        if(obj.name.Contains("airplane"))
        {
            GameObject ground = Instantiate(obj);
            SetParent(ground, container, false);
            SetScale(ground, 0.0909f, 0.0909f, 0.0909f);
            SetPosition(ground, 0, -0.61f, 0);
            SetRotation(ground, 0, 90, 0);

        }else
        {
            GameObject ground = Instantiate(obj);
            SetParent(ground, container, false);
            SetScale(ground, 6.528f, 6.528f, 6.528f);
            SetPosition(ground, 0, -0.6f, 0.02f);
            SetRotation(ground, 0, -90, 0);
        }
        
        return container;
    }
}
