/*
 * At Start, nests the companion under a character and the character under the 3D camera, then
 * scales and places it.
 */
using UnityEngine;

public class Companion_In_Level_Completed : Experience
{

    [Header("Companion In Level Completed")]
    public Camera camera3D;
    public GameObject character;
    public GameObject companion3D;

    private void Start()
    {
        FixCompanionPositionInCamera();
    }

    private void FixCompanionPositionInCamera()
    {
        SetParent(companion3D, character, false);
        SetParent(character, camera3D.gameObject, false);
        // Scale tracks viewport width: a full width of 1 gives 2.5, a half width gives 1.25.
        float scale = camera3D.rect.width * 2.5f;
        SetScale(character, scale, scale, scale);
        SetPosition(character, 0, -4.1f, 7);
        SetRotation(character, 8, 0, 0);
    }
}
