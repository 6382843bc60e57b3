/*
 * Serializable list of activities grouped under one intelligence slug.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IntelligenceInfo
{
    #region Variables
    public string slugIntelligence;

    public List<ActivityInfo> activities;
    #endregion
}
