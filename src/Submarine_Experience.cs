/*
 * Sets up the submarine letter. Awake reads the word data and sets the word, and GetCharacter
 * clones the prefab and adds a Submarine behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;


public class Submarine_Experience : Letter {
    private void Awake() {
        wordId = "submarine";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        // Set letter world
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject g = Instantiate(obj);
        // Scale, placement, collider and water background are applied only in challenge mode;
        // otherwise the clone keeps the prefab's own transform and gets no collider here.
        if(PleIQARController.arInChallenge)
        {
            SetScale(g, 1, 1, 1);
            SetPosition(g, 0, -0.5f, 0);
            SetRotation(g, 0, 180, 0);
			AddSphereCollider(g, 0.85f, 0, 0.60f, 0);
			WaterBackgroundDisplay waterBackground = g.AddComponent<WaterBackgroundDisplay>();
	        waterBackground.SetNameTrackable("marker_calbenix_apla3", 0);
        }

		g.AddComponent<Submarine>();
	
        return g;
    }
}
