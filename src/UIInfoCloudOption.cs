/*
 * Holds two identifiers: a component id and an achievement card id.
 */
using UnityEngine;

public class UIInfoCloudOption : MonoBehaviour
{
    public string id; //componentId
    public string card; //AchievementID
}
