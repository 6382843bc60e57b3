/*
 * Spawns a letter or number model as a child of this object when it starts, and replaces its
 * material if one is set.
 */
using UnityEngine;

public class HubOulineInstancerLetterNumber3D : Experience
{
    [Header("SCRIPT")]
    public string digit;
    public bool isNumber;
    public Material matToSet;

    void Start()
    {
        string nameGameObject = "";

        // With digit "7", the prefab name is "letter_7", or "number_7" when isNumber is set.
        if (!isNumber)
            nameGameObject = "letter_" + digit;
        else
            nameGameObject = "number_" + digit;

        GameObject gObj = Instantiate(GetPrefab(nameGameObject, "LN")) as GameObject;
        SetParent(gObj, gameObject, false);
        // Integer Random.Range excludes its maximum, so the Z tilt is a whole number of degrees
        // from -10 to 10.
        SetRotation(gObj, 0, 180, Random.Range(-10, 11));
        SetPosition(gObj, 0, 0, 0);

        if (matToSet != null)
            gObj.GetComponent<Renderer>().material = matToSet;
    }
}
