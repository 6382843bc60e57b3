/*
 * Holds an Animal together with the scale, position and rotation for placing its model, plus a
 * played flag.
 */
using UnityEngine;

public class EcosystemAnimal : Animal 
{
    public Vector3 scale;
    public Vector3 position;
    public Vector3 rotation;

    public bool played;

    public EcosystemAnimal(string modelId, string iconId, string i18nId, string acchievementId, Ecosystem ecosystem, Vector3 scale,  Vector3 position,  Vector3 rotation): base(modelId, iconId, i18nId, acchievementId, ecosystem)
    {      
        this.scale = scale;
        this.position = position;
        this.rotation = rotation;

        // Every new animal starts unplayed.
        this.played = false;
    }
}
