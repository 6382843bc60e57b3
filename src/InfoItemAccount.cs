using UnityEngine;

/// <summary>
/// One row of the account and settings menu, set in the inspector: the kind of row, the product
/// line it belongs to, the action it runs, the text keys of its title and description, and its icon.
/// </summary>
[System.Serializable]
public class InfoItemAccount
{
    public TYPE_ITEM_ACCOUT type;
    public APPTYPE appType;
    public TYPE_FUCTION_ACCOUT typeFuction;
    public string idTitle;
    public string idDesc;
    public Sprite imgIcon;
}
