/*
 * Sets up the "chimney" word and places the supplied chimney prefab at half scale and one unit
 * down. It adds a sphere collider and a Chimney component so the chimney reacts to clicks.
 */
using UnityEngine;

public class Chimney_Experience : Letter
{
    
        public void Awake()
    
    {
        wordId = "chimney";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
        public GameObject GetCharacter(GameObject obj = null)

    {
        GameObject character = Instantiate(obj);
        SetScale(character, 0.5f, 0.5f, 0.5f);
        SetPosition(character, 0f, -1f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 2.17f, 0f, 1.9f, 0f);

        Chimney c = character.AddComponent<Chimney>();
        return character;
    }
}
