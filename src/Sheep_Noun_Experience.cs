/*
 * Builds the sheep word scene under a new Group object: a clickable sheep_noun model that gets the
 * Sheep_Noun component, one sheep that stays visible, and five extra sheep created hidden and kept
 * in the sheeps list. Sheep_Noun later calls ShowSheeps to switch those five on or off when it
 * toggles between the single and collective noun, so GetEnvironment must fill the list first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sheep_Noun_Experience : Letter
{
    public List<GameObject> sheeps;

    private void Awake()
    {
        wordId = "sheep";
        // Takes the first character of the localized word and uppercases it; for a text of
        // "sheep", cha becomes "S".
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetEnvironment()
    {
        AsyncExperienceLoader el = GetComponentInParent<AsyncExperienceLoader>();
        sheeps = new List<GameObject>();

        GameObject env = new GameObject("Group");

        GameObject obj = Instantiate(Resources.Load("AssetBundle/Objects/sheep_noun")) as GameObject;
        SetParent(obj, env, false);
        SetScale(obj, 0.5f, 0.5f, 0.5f);
        SetPosition(obj, 0, -1, 0);
        SetRotation(obj, 0, 0, 0);
        AddBoxCollider(obj, 2.5f, 2.5f, 2.5f);
        obj.AddComponent<Sheep_Noun>();

        GameObject sheep = Instantiate(el.bank.GetAsset<GameObject>("/Objects/sheep"));
        sheep.name = "Sheep";
        SetParent(sheep, env, false);
        SetScale(sheep, .7f, .7f, .7f);
        SetPosition(sheep, 0, -1f, 0);
        SetRotation(sheep, 0, 180, 0);
        sheep.AddComponent<Sheep>();

        float _scale = 0;
        
        // Each extra sheep gets a random scale between 0.5 and 0.7 and a random yaw, and starts
        // inactive so only the single sheep shows at first.
        for (int i = 0; i < 5; i++)
        {
            sheep = Instantiate(el.bank.GetAsset<GameObject>("/Objects/sheep"));
            sheep.name = "Sheep";
            _scale = Random.Range(.5f, .7f);
            SetParent(sheep, env, false);
            SetScale(sheep, _scale, _scale, _scale);
            SetRotation(sheep, 0, Random.Range(40, 360), 0);
            sheep.AddComponent<Sheep>();
            AddBoxCollider(sheep, 1, 1, 1);
            sheep.SetActive(false);
            sheeps.Add(sheep);
        }

        // Fixed spots around the central sheep; these indexes assume the loop above made exactly
        // five entries.
        SetPosition(sheeps[0], 1, -1, 0);
        SetPosition(sheeps[1], -1, -1, 0);
        SetPosition(sheeps[2], -0.5f, -1, 1);
        SetPosition(sheeps[3], 0.5f, -1, -1);
        SetPosition(sheeps[4], 0.68f, -1, 1);

        return env;
    }

    public void ShowSheeps(bool s)
    {
        foreach (GameObject s1 in sheeps)
        {
            s1.SetActive(s);
        }
    }
}
