/*
 * Serializable group of activities under a type label, with a CX dimension and an order-in-book
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActivitiesCXInfo
{
    #region Variables
    public string type;

    public List<ActivityInfo> activities;

    public DIMENTION_CX dimention;
    public int orderInBook;
    #endregion
}
