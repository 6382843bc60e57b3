/*
 * Serializable request bodies for account endpoints. JsonUtility turns them into JSON, so the
 * field names become the JSON keys. ParentRequest wraps ParentListRequest under a "parent" key,
 * and ParentListRequest in turn nests the preferences inside User_Attributes.
 */
using UnityEngine;
using SimpleJSON;

[System.Serializable]
public class ParentRequest
{
    public ParentListRequest parent;
}

[System.Serializable]
public class ParentListRequest
{
    public string name;
    public string first_name;
    public string last_name;
    public string email;
    public User_Attributes user_attributes;    
    /// <summary>
    /// Serialized under the key actived, exactly as the field is spelled.
    /// </summary>
    public bool actived;
    public string app_role;
    public string app_country;

    /// <summary>
    /// The arguments map in order to name, first_name, last_name, email, user_attributes, actived,
    /// app_role and app_country.
    /// </summary>
    public ParentListRequest(string n, string fn, string lf, string em, User_Attributes ua, bool a, string r, string c)
    {
        this.name = n;
        this.first_name = fn;
        this.last_name = lf;
        this.email = em;
        this.user_attributes = ua;
        this.actived = a;
        this.app_role = r;
        this.app_country = c;
    }
}

[System.Serializable]
public class ParentExperienceRequest
{
    public string[] visited_experiences;
}

[System.Serializable]
public class TrialDataRequest
{
    public string name;
    public string email;
    public string locale;
    public string country;
    public string first_product;
}

[System.Serializable]
public class User_Attributes
{
    public Preferences preferences;

    public User_Attributes(Preferences p)
    {
        this.preferences = p;
    }
}
