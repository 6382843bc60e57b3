using UnityEngine;

// Base data for each animal
// this allow us to add extra fields in a easy ways
// and to use in the animal factory
[System.Serializable]
public class Animal
{

    public string modelId;	// prefab name
    public string iconId;	// sprite name
    public string i18nId;	// animal display name
    public string acchievementId; // str id of the acchievement = 501, 502, ...
    public Ecosystem ecosystem; // Rio, Mar, Lago,...

    /// <summary>
    /// All fields are plain identifiers. Resolving prefabs, sprites and text from them is left to
    /// the caller.
    /// </summary>
    public Animal(string modelId, string iconId, string i18nId, string acchievementId, Ecosystem ecosystem)
    {
        this.modelId = modelId;
        this.iconId = iconId;
        this.i18nId = i18nId;
        this.acchievementId = acchievementId;
        this.ecosystem = ecosystem;
    }

};
