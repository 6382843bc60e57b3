/*
 * Plain pair of a name and an achievement ID, set by the constructor.
 */
using UnityEngine;

public class CitizenValue
{
    public string name;
    public string acchievementID;
    public CitizenValue(string name, string acchievementID)
    {
        this.name = name;
        this.acchievementID = acchievementID;
    }
}
