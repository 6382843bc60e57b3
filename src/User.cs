using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The signed-in account as the users API returns it. Field names follow the JSON keys, so the
/// login, sign-up and details responses map onto it directly. Parent and SchoolUniqueAccount add
/// their own data on top.
/// </summary>
[Serializable]
public class User
{
    public string jwt;
    public string id;
    public string name;
    public string first_name;
    public string last_name;
    public string email;
    public string password;
    public string pleiq_code;
    public string typeUser;
    public bool confirmed;
    public string confirmedAt;
    public bool activated;
    public string created_at;
    public string updated_at;
    public bool weeklyReports;
    public bool marketingEmails;
    public string locale;
    public string locale2;
    public string licenseType;
    public string licenseExpiryDate;
    public bool expired;
    public int childrenCount;
    public string role;
    public string logo_url;
    public string app_role;
    public string app_country;

    public List<string> bravefen_books;
    public List<string> visited_experiences;
    public List<PleIQCodeInfo> active_codes;
    public List<PleIQCodeInfo> inactive_codes;
    public List<CalbenixProductInfo> calbenix_products;

    /// <summary>
    /// True while the account licence runs. An account the server marks as expired is out of time.
    /// Otherwise the licence end date (its first 10 characters, yyyy-MM-dd) is compared with now:
    /// the licence ends at midnight starting that day, as in Parent.InTimeLicense. An account with
    /// no end date has a licence without end.
    /// </summary>
    public bool InTimeLicense()
    {
        if (expired)
        {
            Debug.Log("<license><time> - InTimeLicense() - expired by the server");
            return false;
        }
        if (string.IsNullOrEmpty(licenseExpiryDate) || licenseExpiryDate == "null")
        {
            return true;
        }

        DateTime endDate;
        string day = licenseExpiryDate.Length >= 10 ? licenseExpiryDate.Substring(0, 10) : licenseExpiryDate;
        if (!DateTime.TryParse(day, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate))
        {
            // A date that cannot be read proves no running licence.
            Debug.LogWarning("<license><time> - InTimeLicense() - unreadable date " + licenseExpiryDate);
            return false;
        }

        bool inTime = DateTime.Now < endDate.Date;
        Debug.Log("<license><time> - InTimeLicense() - " + inTime + " EXP: " + endDate.Date);
        return inTime;
    }

    /// <summary>
    /// Reviews the licence of the account after its data was copied in: an empty licence type is
    /// stored as "", and an account whose licence end date has passed is marked expired.
    /// </summary>
    public void ReviewLicenseType()
    {
        if (licenseType == null || licenseType == "null")
        {
            licenseType = "";
        }
        if (!InTimeLicense())
        {
            expired = true;
        }
        Debug.Log("<license> - ReviewLicenseType() " + licenseType + " expired: " + expired);
    }

    /// <summary>
    /// Keeps the product code the server has just accepted for this account.
    /// </summary>
    public void ReviewCodeProduct(string code)
    {
        Debug.Log("<license><code> - ReviewCodeProduct() " + code);
        pleiq_code = code;
    }
}
