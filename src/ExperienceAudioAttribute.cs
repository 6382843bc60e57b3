/*
 * Property attribute placed on audio ID fields; ElementData.audioId sets i18 to true.
 */
using UnityEngine;

public class ExperienceAudioAttribute : PropertyAttribute
{
    public bool i18;
}
