/*
 * Serializable data holders for shelf content. A category has an app type, title and subtitle ids
 * and a list of items. Each item has slugs, an item type, trial and size flags, and a list of
 * countries.
 */
using System.Collections.Generic;

[System.Serializable]
public class ShelfCategroyInfo
{
    public APPTYPE type;
    public string idTitle;
    public string idSubTitle;
    public List<ItemShelfInfo> items;
}

[System.Serializable]
public class ItemShelfInfo
{
    public string slug;
    public string slugSecondary;
    public TYPE_ITEM type;
    public bool onlyInTrial;
    public bool isSmall;
    public List<string> onlyThisCountry;

    /// <summary>
    /// Returns true only when slugSecondary is neither null nor empty.
    /// </summary>
    public bool HaveSlugSecondary()
    {
        if (!string.IsNullOrEmpty(slugSecondary))
        {
            return true;
        }

        return false;
    }

    public enum TYPE_ITEM
    {
        WELVELOR = 0,
        CX = 1,
        JA = 2,
        AFLA = 3,
        CALBENIX = 4
    }
}
