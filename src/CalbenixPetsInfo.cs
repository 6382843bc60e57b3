/*
 * Serializable data holders that describe pets, kept as separate dog and cat lists on a component
 * so they can be filled in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CalbenixPetInfo
{
    public string slugPet;
    public int posGrid;
    public CalbenixPetParameters parameters;
    public CalbenixPetNumAudiosType infoAudios;
    public List<ARTELMODE> enabledIn;
    public bool pass;

    public CalbenixPetInfo() { }
}

[System.Serializable]
public class CalbenixPetParameters
{
    /// <summary>
    /// Range on these int fields only limits the inspector slider to 0 through 5; values assigned
    /// from code are not clamped.
    /// </summary>
    [Range(0f, 5f)]
    public int friendliness;
    [Range(0f, 5f)]
    public int trainability;
    [Range(0f, 5f)]
    public int energy;
    [Range(0f, 5f)]
    public int care;

    public CalbenixPetParameters() { }
}

[System.Serializable]
public class CalbenixPetNumAudiosType
{
    public int numHeight, numWeight, numHealth;

    public CalbenixPetNumAudiosType() { }
}

public class CalbenixPetsInfo : MonoBehaviour
{
    public List<CalbenixPetInfo> petsDogs;
    public List<CalbenixPetInfo> petsCats;
}
