/*
 * Builds a cover scene under a new "Group" object: an optional board from the given prefab, a
 * small companion cloned from the controller's preprocessed prefab, and a dalmatian from the
 * loader's asset bank that starts random animations and voices. Start schedules a touch on the
 * companion two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Cover_ADIV1 : Letter
{
    private Companion_In_Cube cic;

    public void Start()
    {
        StartCoroutine(PlayCompanion());
    }

    IEnumerator PlayCompanion()
    {
        yield return new WaitForSeconds(2.0f);
        // cic is only set when GetCharacter creates the companion, so without a preprocessed
        // prefab, or if GetCharacter has not run within the two seconds, the delayed touch is
        // skipped.
        if (cic != null)
            cic.TouchPlayCalbenix();
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        AsyncExperienceLoader a = GetComponentInParent<AsyncExperienceLoader>();

        GameObject parent = new GameObject("Group");

        if (obj != null)
        {
            GameObject board = Instantiate(obj) as GameObject;
            SetParent(board, parent, false);
        }

        if (PleIQARController.instance.companionPreprocessed != null)
        {
            GameObject companion = Instantiate(PleIQARController.instance.companionPreprocessed) as GameObject;
            companion.name = "Companion";
            SetParent(companion, parent, false);
            SetScale(companion, 0.25f, 0.25f, 0.25f);
            SetPosition(companion, -0.223f, -0.975f, -0.24f);
            AddCapsuleCollider(companion, new Vector3(0f, 0.9f, -0.1f), 0.7f, 1.6f, 1);
            cic = companion.AddComponent<Companion_In_Cube>();
            cic.modeAdiv1 = true;
            cic.showTransformation = false;
            cic.typeCompanion = "Normal";
        }

        // The dog is optional; a null asset leaves the group with only the board and the
        // companion.
        GameObject dog = a.bank.GetAsset<GameObject>("/Realistic/dog_dalmatian");
        if (dog != null)
        {

            GameObject dogD = Instantiate(dog) as GameObject;

            SetParent(dogD, parent, false);
            SetScale(dogD, 0.8f, 0.8f, 0.8f);
            SetPosition(dogD, 0.247f, -0.975f, -0.108f);
            SetRotation(dogD, 0f, 191f, 0f);

            PetRealistic petR = dogD.GetComponent<PetRealistic>();
            petR.Animate_Random();
            petR.PlayVoiceRandomTime();

        }

        return parent;
    }
}
