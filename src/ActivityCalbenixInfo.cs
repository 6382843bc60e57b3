using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of Calbenix activities labelled by type.
/// </summary>
[System.Serializable]
public class ActivityCalbenixInfo
{
    #region Variables
    public string type;

    public List<ActivityInfo> activities;
    #endregion
}
