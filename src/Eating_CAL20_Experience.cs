/*
 * Builds the eating scene around a clone of the given prefab, renamed Group and dropped one unit.
 * A chair, fruit_s and a table from the parent loader's asset bank are parented into it. An apple
 * and a pear are instantiated loose and handed to a scene object named companion_eating_cal20,
 * which is repositioned but not parented.
 */
using UnityEngine;

public class Eating_CAL20_Experience : Letter {
    
    public GameObject GetCharacter(GameObject obj = null){
        GameObject group = GameObject.Instantiate (obj);
        group.name = "Group";
        
        SetPosition(group, 0f, -1f, 0f);

        
        // Requires an AsyncExperienceLoader on this object or a parent, because its bank supplies
        // every asset below by path.
        AsyncExperienceLoader aL = GetComponentInParent<AsyncExperienceLoader>();
        string dir = "/Objects/chair";
        GameObject chair = GameObject.Instantiate(aL.bank.GetAsset<GameObject>(dir));
        SetParent(chair, group, false);
        SetScale(chair, 0.7f, 0.7f, 0.7f);
        SetPosition(chair, 0f, 0.1f, 1.37f);
        SetRotation(chair, 0f, 180f, 0f);

        dir = "/Objects/fruit_s";
        GameObject fruits_s = GameObject.Instantiate(aL.bank.GetAsset<GameObject>(dir));
        SetParent(fruits_s, group, false);
        SetScale(fruits_s, 1f, 1f, 1f);
        SetPosition(fruits_s, 1f, 1.38f, -0.46f);
        SetRotation(fruits_s, 0f, 90f, 0f);

        dir = "/Objects/table";
        GameObject table = GameObject.Instantiate(aL.bank.GetAsset<GameObject>(dir));
		SetParent (table, group, false);
		SetScale(table, 1.5f, 1.5f, 1.5f);
		SetPosition (table, 0f, 0f, -0.2f);
        SetRotation(table, 0f, 0f, 0f);

        dir = "/Objects/apple";
        GameObject apple = GameObject.Instantiate(aL.bank.GetAsset<GameObject>(dir));
       
        dir = "/Objects/pear";
        GameObject pear = GameObject.Instantiate(aL.bank.GetAsset<GameObject>(dir));

        // GameObject.Find returns only an active object with this exact name; if none exists, the
        // next lines throw.
        GameObject companion = GameObject.Find("companion_eating_cal20");
        SetScale (companion, 0.8f, 0.8f, 0.8f);
        SetPosition (companion, 0f, 0.31f, 0.95f);
        SetRotation (companion, 0f, 180f, 0f);


        companion.GetComponent<Companion_Eating_CAL20>().SetPrefabsFood(apple, pear);

        return group;
    }

    
}
