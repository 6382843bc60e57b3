/*
 * Builds the spider letter scene: Awake looks up the word's data and sets the letter's word, while
 * GetCharacter and GetEnvironment each clone a supplied prefab, place it and attach behaviour or
 * ambient sound. The character gets a Spider component and a sphere collider, and challenge mode
 * makes it larger and lower.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;


public class Spider_Experience : Letter
{
	void Awake()
    {
        wordId = "spider";
        // cha holds the first element of the looked-up text, upper-cased.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

		// Set letter world
    	SetWord(WORD_FROM.TEXT_CHARACTERS);
	}
    
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        if(PleIQARController.arInChallenge)
        {
            SetScale(g, 1.8f, 1.8f, 1.8f);
            SetPosition(g, 0, -1f, 0);
            SetRotation(g, 0, 180, 0);
        }
        else
        {
            SetScale(g, 1f, 1f, 1f);
            SetPosition(g, 0, 0.0f, 0);
            SetRotation(g, 0, 180, 0);
        }
		AddSphereCollider(g, 0.45f, 0, 0.2f, 0);
		g.AddComponent<Spider>();
        return g;
    }
    
    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        SetScale(g, 1.399f, 1.399f, 1.399f);
        SetPosition(g, 0, -0.57f, 0.058f);
        SetRotation(g, 0, 180, 0);
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("spider_environment"));
        return g;
    }
}
