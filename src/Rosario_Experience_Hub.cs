/*
 * Instantiates the given prefab with scale 1, position (0, -1, 0) and a 180° Y rotation.
 */
using UnityEngine;

public class Rosario_Experience_Hub : Letter
{
    public override GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 1f, 1f, 1f);
        SetPosition(character, 0f, -1f, 0f);
        SetRotation(character, 0f, 180f, 0f);

        return character;
    }
}
