/*
 * Instantiates a pet prefab, places it through the base placement helpers with scale 1, position
 * (0, -1, 0) and a 180° Y turn, and publishes its PetRealistic component through a static field on
 * UICalbenixPetControllerAR.
 */
using UnityEngine;

public class CalbenixPet_Experience : Letter
{
    public GameObject GetCharacter(GameObject obj = null)
    { 
        GameObject pet = Instantiate(obj) as GameObject;

        SetScale(pet, 1f, 1f, 1f);
        SetPosition(pet, 0f, -1f, 0f);
        SetRotation(pet, 0f, 180f, 0f);

        UICalbenixPetControllerAR.currentPetRealistic = pet.GetComponent<PetRealistic>();

        // A missing component only logs a warning; the pet is still returned and the static field
        // is left null.
        if (UICalbenixPetControllerAR.currentPetRealistic == null)
            Debug.LogWarning("<calbenix><pet> - NULL PET REALISTIC");

        return pet;
    }
}
