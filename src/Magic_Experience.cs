using UnityEngine;

/// <summary>
/// Sets up the magic letter. Awake raises the letter by 0.5 on Y and moves it 1.5 on Z before
/// setting up the word. GetCharacter wraps a prefab scaled to 0.3 and turned 180 degrees inside a
/// new empty object and returns that object. GetEnvironment instantiates and places the environment
/// prefab.
/// </summary>
public class Magic_Experience : Letter {

    private SoundsHandler soundsHandlerAirplane;

    private void Awake()
    {
        wordId = "magic";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        IncrementZPosition(1.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
    // Experience Methods
    public GameObject GetCharacter(GameObject obj = null)
    {
        // The wrapper keeps a unit scale and zero rotation, so whoever places the returned object
        // does not disturb the prefab's own 0.3 scale and 180 degree turn.
        GameObject character = new GameObject();
        SetScale(character, 1, 1, 1);
        SetPosition(character, 0f, 0f, 0f);
        SetRotation(character, 0f, 0f, 0f);

        GameObject PreFab = GameObject.Instantiate(obj) as GameObject;
        SetScale(PreFab, 0.3f, 0.3f, 0.3f);
        SetParent(PreFab, character, false);
        SetRotation(PreFab, 0f, 180f, 0f);
        
        // The collider goes on the scaled prefab, not on the wrapper that is returned.
        AddBoxCollider(PreFab, 1f, 0.8f, 1f);

        soundsHandlerAirplane = PreFab.GetComponent<SoundsHandler>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var ENV = GameObject.Instantiate(obj) as GameObject;
        SetScale(ENV, 1.236f, 1.236f, 1.236f);
        SetPosition(ENV, 0f, -0.54f, 0f);
        SetRotation(ENV, 0, 0, 0);

        return ENV;
    }

}
