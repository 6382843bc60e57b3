/*
 * Data holders for a sign-up request: account fields plus a nested, serializable Preferences
 * object holding two locale strings and two email opt-in flags.
 */
using UnityEngine;
using System;
using SimpleJSON;

//----------------------------- SIGN UP

// ATTRIBUTES

[System.Serializable]
public class Preferences
{
    public string locale;
    public string locale2;
    public bool receive_marketing_emails;
    public bool receive_weekly_reports;

    public Preferences()
    {

    }

    /// <summary>
    /// Assigns the four fields in parameter order; the parameterless constructor leaves the strings
    /// null and the flags false.
    /// </summary>
    public Preferences(string l, string l2, bool rme, bool rwr)
    {
        locale = l;
        locale2 = l2;
        receive_marketing_emails = rme;
        receive_weekly_reports = rwr;
    }
}

public class SignUpListRequest
{
    public string first_name;
    public string last_name;
    public string email;
    public string password;
    public string password_confirmation;
    public Preferences preferences;
}
