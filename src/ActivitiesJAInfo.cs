/*
 * Serializable list of activities labelled by a type string.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActivitiesJAInfo
{
    #region Variables
    public string type;

    public List<ActivityInfo> activities;
    #endregion
}
