using UnityEngine;

/// <summary>
/// Builds the vocalized reading scene of the FSC marker: the reading board with its buttons and
/// the companion who reads it (FSC_Vocalized_Reading).
/// </summary>
public class FSC_Vocalized_Reading_Experience : Experience
{
    public GameObject GetCharacter(GameObject obj = null)
    {
        if (obj == null)
            obj = GetExperiencePrefab("fsc_vocalized_reading");

        GameObject board = Instantiate(obj);
        SetScale(board, 0.5f, 0.5f, 0.5f);
        SetPosition(board, 0f, 0f, 0f);
        SetRotation(board, 0f, 0f, 0f);

        GameObject comp = Instantiate(PleIQARController.instance.companionPreprocessed);
        comp.name = "Companion";
        SetParent(comp, board, false);
        SetScale(comp, 0.5f, 0.5f, 0.5f);
        SetPosition(comp, 0.6f, -1f, -0.3f);
        AddCapsuleCollider(comp, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f);
        Companion_In_Cube cic = comp.AddComponent<Companion_In_Cube>();
        cic.showTransformation = false;
        cic.typeCompanion = "Normal";

        FSC_Vocalized_Reading reading = board.AddComponent<FSC_Vocalized_Reading>();
        reading.cic = cic;

        return board;
    }
}
