/*
 * Defines the serializable records that hold child, account, school and challenge data, plus the
 * logic that turns stored activation codes into per-book license states and enabled items. Child
 * records keep one progress entry per intelligence key, filled from IntelligenceData and read back
 * according to the app's user type and connectivity. The Parent account matches code strings
 * against fixed "CX?-" prefixes and compares their expiry dates with the current time to classify
 * each book slug. Most license and progress lookups read the DataController, ChallengeController
 * and ChildrensController singletons rather than the instance they are called on.
 * ReviewCodesActived must run before ItemEnabled or ReviewItemsNotEnabled, because it creates and
 * clears both item lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Pairs a color name with its Color32 value; both are set once by the constructor.
/// </summary>
public class BaseColor{
    public string colorName;
    public Color32 color;

    public BaseColor(string name, Color32 col){
        colorName = name;
        color = col;
    }
}
/*
* Class for Children
*/
[System.Serializable]
public class Children
{

    /// <summary>
    /// Unity serializes these public fields as they are; timestamps are kept as strings, while age,
    /// coins and total_time are ints.
    /// </summary>
    public string id;
    public string name;
    public int age;
    public string color;
    public int coins;
    public string created_at;
    public string updated_at;
    public int total_time;

    public string gender;
    public string course_id;

    /// <summary>
    /// One entry per intelligence key. The list stays null until InitializeProgress,
    /// AddInitialGeneralProgress or SetGeneralProgress creates it.
    /// </summary>
    public List<GeneralProgress> progress;

    public Children()
    {
    }

    /// <summary>
    /// Parameters arrive in the order id, name, gender, age, color. Coins start at zero and
    /// progress is left null.
    /// </summary>
    public Children(string idc,string n, string g, int a, string ca){
        id = idc;
        name = n;
        gender = g;
        age = a;
        coins = 0;
        color = ca;
    }

    /// <summary>
    /// When withData is false, the list is seeded with the eight zeroed default entries. When it is
    /// true, the list starts empty so loaded entries can be added. SetGeneralProgress still reseeds
    /// an empty list with the defaults.
    /// </summary>
    public void InitializeProgress(bool withData)
    {
        if (!withData)
            AddInitialGeneralProgress();
        else
            progress = new List<GeneralProgress>();
    }

    public void AddInitialGeneralProgress()
    {
        // Replaces any existing list, so earlier progress is lost. Each of the eight keys starts
        // with both values at zero.
        progress = new List<GeneralProgress>();
        progress.Add(new GeneralProgress("LIN", 0f, 0f));
        progress.Add(new GeneralProgress("MUS", 0f, 0f));
        progress.Add(new GeneralProgress("KIN", 0f, 0f));
        progress.Add(new GeneralProgress("NAT", 0f, 0f));
        progress.Add(new GeneralProgress("VIS", 0f, 0f));
        progress.Add(new GeneralProgress("INTER", 0f, 0f));
        progress.Add(new GeneralProgress("INTRA", 0f, 0f));
        progress.Add(new GeneralProgress("MAT", 0f, 0f));
    }

    /// <summary>
    /// Writes the device and platform values from inteData onto the entry whose key equals name.
    /// The match is case-sensitive here, unlike GetGeneralProgress. A null or empty list is first
    /// rebuilt with the eight defaults, so any of those keys always finds an entry.
    /// </summary>
    public void SetGeneralProgress(string name, IntelligenceData inteData){

        if (progress == null) {
            Debug.LogWarning("progress><intelligence> = SetGeneralProgress() - NULL progress of child " + this.name + " " + id + " we initialize list");
            progress = new List<GeneralProgress> ();
        }

        if (progress.Count == 0)
            AddInitialGeneralProgress ();

        // Searches every entry the list holds. A key that matches none of the entries is ignored
        // without any message.
        for (int i = 0; i < progress.Count; i++){
            if(progress[i].key.Equals(name)){
                
                Debug.Log("<progress><intelligence> = SetGeneralProgress() - " + progress[i].key + " D: "+ inteData.proInteDevice + " P: " + inteData.proIntePlataform);
                progress[i].proD = inteData.proInteDevice;
                progress[i].proP = inteData.proIntePlataform;
                return;
            }
        }
    }

    /// <summary>
    /// The result depends on WelveLorInfo.USER_TYPE_APP. "PARENT" always returns the platform value
    /// proP. "SCHOOL" returns proP when online. Offline it returns proD, except when proD is 0 and
    /// proP is positive. Keys are compared case-insensitively with the current culture, and null
    /// entries are skipped.
    /// </summary>
    public float GetGeneralProgress(string name)
    {
        if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
            if (progress != null){
                int count = progress.Count;
                for (int i = 0; i < count; i++)
                {
                    if (progress[i] != null){
                        if (progress[i].key.Equals(name,StringComparison.CurrentCultureIgnoreCase))
                            return progress[i].proP;
                    }
                }
            }
        }else if(WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL")){
            if (progress != null){
                int count = progress.Count;
                for (int i = 0; i < count; i++)
                {
                    if (progress[i] != null){
                        if (progress[i].key.Equals(name,StringComparison.CurrentCultureIgnoreCase)){
                            if(WelveLorInfo.haveInternet){
                                return progress[i].proP;
                            }else{
                                // Offline example: proD 0 and proP 0.4 returns 0.4 so an unsynced
                                // device does not show zero, while proD 0.2 and proP 0.4 returns
                                // 0.2.
                                if(progress[i].proD == 0 && progress[i].proP > 0){
                                    return progress[i].proP;
                                }else{
                                    return progress[i].proD;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Also reached for any other user type, a null list, or a key with no matching entry.
        return 0f;
    }

    /// <summary>
    /// "Ana Maria" gives "Ana". A name with a leading space gives an empty string, because the
    /// first split piece is empty.
    /// </summary>
    public string GetFirtsName()
    {
        if (name.Contains(" "))
            return name.Split (' ')[0];
        else
            return name;
    }

    /// <summary>
    /// Rebuilds the name from its space-split pieces and drops only the last piece when it is
    /// empty. "Ana Maria " becomes "Ana Maria", "Ana Maria  " keeps one trailing space, and inner
    /// double spaces stay unchanged.
    /// </summary>
    public void ReviewFormatName()
    {
        if (name.Contains(" ")) {
            string[] arrayNames = name.Split (' ');
            name = "";
            for (int i = 0; i < arrayNames.Length; i++) {
                string word = arrayNames [i];
                if (i == 0)
                    name += word;
                else if (i == arrayNames.Length - 1) {
                    if (word.Length != 0)
                        name += " " + word;
                } else
                    name += " " + word;
            }
        }
    }

    /// <summary>
    /// Classifies an id purely by length: seven or more characters gives true, and six or fewer
    /// gives false.
    /// </summary>
    public static bool ChildInPlataform(string id)
    {
        if (id.Length > 6)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Reads the shared scores held by ChildrensController, not data stored on this child. It
    /// returns the progress of the first book whose slug equals s exactly. It returns 0 when the
    /// scores, their list or a matching slug is missing.
    /// </summary>
    public float GetCXBookProgress(string s)
    {
        if(ChildrensController.instance.childScores != null){
            if(ChildrensController.instance.childScores.progressByBook != null){
                foreach (BravefenBookProgress item in ChildrensController.instance.childScores.progressByBook) {
                    if (s == item.slug)
                        return item.progress;
                }
            }
        }
        return 0f;
    }
}

/*
* Class for Children > Progress
*/
[System.Serializable]
public class GeneralProgress{
    /// <summary>
    /// key is one of the intelligence codes. SetGeneralProgress fills proD from proInteDevice and
    /// proP from proIntePlataform.
    /// </summary>
    public string key;
    public float proD;
    public float proP;

    public GeneralProgress()
    {
    }

    public GeneralProgress(string k, float d, float p)
    {
        key = k;
        proD = d;
        proP = p;
    }

    /// <summary>
    /// Both setters also overwrite key, so calling one with a different key relabels the entry
    /// instead of creating a new one.
    /// </summary>
    public void SetProgressDevice(string k, float p){
        key = k;
        proD = p;
    }

    public void SetProgressPlataform(string k, float p){
        key = k;
        proP = p;
    }

}

/*
* Class for Classrooms
*/
[System.Serializable]
public class Classroom
{

    /// <summary>
    /// numberChildrens is stored separately from the childrens list, and nothing in this class
    /// keeps the two equal.
    /// </summary>
    public string name;
    public string institution;
    public int numberChildrens;
    public List<Children> childrens;


    public Classroom()
    {
    }

}

/*
* Class for Intelligences
*/
[System.Serializable]
public class IntelligenceData{

    /// <summary>
    /// Holds the progress of one intelligence, the challenges played in it and an accumulated play
    /// time.
    /// </summary>
    public string name;
    public float proInteDevice;
    public float proIntePlataform;

    public List<ChallengeData> challenges;

    public int timePlayed;

    /// <summary>
    /// Finds the challenge whose name equals ChallengeController.instance.challengePlayed. A null
    /// list is first replaced by an empty one, and null is returned when nothing matches, so
    /// callers must check the result.
    /// </summary>
    public ChallengeData GetChallengeData(){

        if (challenges == null)
            challenges = new List<ChallengeData> ();
        
        foreach (ChallengeData c in challenges)
        {
            if (c.name == ChallengeController.instance.challengePlayed)
                return c;
        }
        return null;
    }

    /// <summary>
    /// Averages over the controller's count of challenges in the current intelligence, not over
    /// challenges.Count, so unplayed challenges count as zero. Example: recorded progress of 0.5
    /// and 1.0 with a controller count of 4 gives 1.5 / 4 = 0.375. The challenges list must be
    /// non-null; GetChallengeData creates it.
    /// </summary>
    public void SetProgressIntelligence(){
        proInteDevice = 0;
        foreach (ChallengeData record in challenges) {
            
            Debug.Log("<intelligence> = SetProgressIntelligence():  " + record.progressChallenge+" - "+record.name);
            proInteDevice += record.progressChallenge;
        }
        proInteDevice /= ChallengeController.instance.GetChallengesInIntelligence (ChallengeController.instance.challengeIntelligence);

        Debug.Log("<intelligence> - proInteDevice: " + proInteDevice);
    }

    /// <summary>
    /// Adds t to the running total; the unit is whatever callers pass.
    /// </summary>
    public void AddTimePlayed(int t){
        timePlayed += t;
    }
}

/*
* Class for Parent Account
*/
[System.Serializable]
public class Parent: User{

    /// <summary>
    /// Children owned by this account, as passed to the long constructor.
    /// </summary>
    public List<Children> childrens;

    /// <summary>
    /// Code matched by the latest GetStatusLicenseBook call; each call overwrites it.
    /// </summary>
    PleIQCodeInfo foundPleIQCodeInfo;

    /// <summary>
    /// Whole days until the matched code expires. Only GetStatusLicenseBook writes it, and only
    /// when it finds an active code with a date.
    /// </summary>
    [HideInInspector]
	public int daysLeftsExpiredLicense; 

    /// <summary>
    /// Both lists stay null until ReviewCodesActived recreates them on each call.
    /// </summary>
    public List<ITEMS> itemsEnabled;
    public List<ITEMS> itemsNotEnabled;

	/// <summary>
	/// Scratch values written by InTimeLicense on every dated check.
	/// </summary>
	DateTime currentTime;
	DateTime expiredTime;

	/// <summary>
	/// A license with more than this many whole days left is ACTIVED. From this number down to zero
	/// it is TO_EXPIRED.
	/// </summary>
	int TIME_TO_EXPIRED_DAYS = 15;

    public Parent()
    {
    }

    /// <summary>
    /// The codes argument becomes active_codes. inactive_codes is not set here.
    /// </summary>
    public Parent(string token, string idUser, string nameUser, string firstNameUser, string lastNameUser, string emailUser, string serialUser, string typeParameterUser, bool confimedUser, string confirmedUserDate, bool activedUser, string createdUserDate, string updateUserDate, bool reportsWeeklyUser, bool emailsMarketingUser, List<Children> childrenUser, string localeUser, string locale2User, string licenseTypeUser, string licenseExpiryDateUser, bool expiredUser, int childrenCountUser, List<PleIQCodeInfo> codes, List<CalbenixProductInfo> calbenixPro, string appRole, string appCountry)
    {
		jwt = token;
		id = idUser;
		name = nameUser;
		first_name = firstNameUser;
		last_name = lastNameUser;
		email = emailUser;
		pleiq_code = serialUser;
		typeUser = typeParameterUser;
		confirmed  = confimedUser;
		confirmedAt = confirmedUserDate;
		activated = activedUser;
		created_at = createdUserDate;
		updated_at = updateUserDate;
		weeklyReports = reportsWeeklyUser;
		marketingEmails = emailsMarketingUser;
        childrens = childrenUser;
        locale = localeUser;
        locale2 = locale2User;
        licenseType = licenseTypeUser;
        licenseExpiryDate = licenseExpiryDateUser;
        expired = expiredUser;
        childrenCount = childrenCountUser;
        active_codes = codes;
        calbenix_products = calbenixPro;
        app_role = appRole;
        app_country = appCountry;
    }

    /// <summary>
    /// Stores this instance itself in DataController. The license status methods read
    /// DataController.instance.parent, so they reflect this account only after this call.
    /// </summary>
    public void SetDataParentInController(){
        Debug.Log("<data><api><user> - SetDataParentInController()");
        DataController.instance.parent = this;
    }

	/// <summary>
	/// Returns true as soon as any of the 22 listed slugs reports EXPIRED. TLN3 and LNN3 are mockup
	/// slugs, so they always report ACTIVED. Each check also overwrites daysLeftsExpiredLicense and
	/// foundPleIQCodeInfo.
	/// </summary>
	public bool HaveLicenseExpired(){
        Debug.Log("<license><code> - HaveLicenseExpired()");
        List<string> keys = new List<string> ();
        keys.Add("TLN1");
        keys.Add("TLN2");
        keys.Add("LNN1");
        keys.Add("LNN2");
        keys.Add("BN3");
        keys.Add("JCS1");
        keys.Add("JCS2");
        keys.Add("JCS3");
        keys.Add("CAL11");
        keys.Add("CAL12");
        keys.Add("CAL20");
        keys.Add("CAL11S");
        keys.Add("CAL12S");
        keys.Add("CAL20S");
        keys.Add("FSC45");
        keys.Add("FSC56");
        keys.Add("CAL30");
        keys.Add("CAL40");
        keys.Add("TLN3");
        keys.Add("LNN3");
        keys.Add("CAL30S");
        keys.Add("CAL40S");
        foreach (string record in keys) {
            if (GetStatusLicenseBook (record).Equals (STATUS_LICENSE.EXPIRED))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Reports ACTIVED when a product with exactly this slug exists in the stored parent's product
    /// list, and NEVER_USED otherwise. expiry_date is not consulted, so this method never returns
    /// EXPIRED or TO_EXPIRED.
    /// </summary>
    public STATUS_LICENSE GetStatusLicenseCalbenix(string slug){
        
        bool isFound = false;

        if (DataController.instance.parent.calbenix_products != null) {
            foreach (CalbenixProductInfo calbenixLicense in DataController.instance.parent.calbenix_products) {
                if (calbenixLicense.product_slug == slug) {
                    Debug.Log ("<ui><grid><license><calbenix> = GetStatusLicenseCalbenix - ENABLED " + slug);
                    isFound = true;
                    break;
                }
            }
        }

        if (isFound)
            return STATUS_LICENSE.ACTIVED;

        return STATUS_LICENSE.NEVER_USED;
    }

	/// <summary>
	/// Maps the book slug to a code prefix, then searches the stored parent's active codes and,
	/// failing that, its inactive codes. Mockup slugs short-circuit to ACTIVED. A dated active
	/// match is graded by the days left. A match only among inactive codes is EXPIRED, and no match
	/// at all is NEVER_USED.
	/// </summary>
	public STATUS_LICENSE GetStatusLicenseBook(string slug){
        string comparator = "";
        bool isFound = false, isExpired = false, mockupBook = false;

        switch (slug) {
            case "QUADAVIK":
                mockupBook = true;
                break;
            case "CIMX":
                mockupBook = true;
                break;
            case "CICP":
                mockupBook = true;
                break;
            case "CIJCS":
                mockupBook = true;
                break;
            case "CICAL":
                mockupBook = true;
                break;
            case "CICO":
                mockupBook = true;
                break;
            case "BN3":
                comparator = "CXE-";
                break;
            case "TLN1":
                comparator = "CXA-";
                break;
            case "TLN2":
                comparator = "CXB-";
                break;
            case "LNN1":
                comparator = "CXC-";
                break;
            case "LNN2":
                comparator = "CXD-";
                break;
            case "JCS1":
                comparator = "CXF-";
                break;
            case "JCS2":
                comparator = "CXH-";
                break;
            case "JCS3":
                comparator = "CXI-";
                break;

            case "CAL11":
                comparator = "CXJ-";
                break;
            case "CAL12":
                comparator = "CXK-";
                break;
            case "CAL20":
                comparator = "CXL-";
                break;
            case "CAL11S":
                comparator = "CXM-";
                break;
            case "CAL12S":
                comparator = "CXN-";
                break;
            case "CAL20S":
                comparator = "CXO-";
                break;
            case "VAL1":
                comparator = "CXT-";
                break;
            case "FSC45":
                comparator = "CXP-";
                break;
            case "FSC56":
                comparator = "CXQ-";
                break;

            case "TLN3":
                mockupBook = true;
                break;
            case "LNN3":
                mockupBook = true;
                break;
            case "FSC45_T2":
                mockupBook = true;
                break;
            case "FSC56_T2":
                mockupBook = true;
                break;

            case "CAL30":
                
                // The stored PlayerPrefs flag "mode_mockup_cal" set to 1 turns CAL30 and CAL40
                // into mockups without any code check; any other value uses their prefixes.
                if (PlayerPrefs.GetInt ("mode_mockup_cal", 0) == 1){
                    mockupBook = true;
                }else{
                    comparator = "CXR-";
                }
                break;
            case "CAL30S":
                comparator = "CXU-";
                break;
            case "CAL40":

                if (PlayerPrefs.GetInt ("mode_mockup_cal", 0) == 1){
                    mockupBook = true;
                }else{
                    comparator = "CXS-";
                }
                break;
            case "CAL40S":
                comparator = "CXV-";
                break;
            default:
                Debug.LogWarning ("<ui><grid><license>  = GetStatusBook() - Not found " + slug);
                break;
        }

        // Mockup books are reported as licensed without looking at any code.
        if (mockupBook)
            return STATUS_LICENSE.ACTIVED;

        // First pass: the first matching active code without its own expiry date receives the
        // account's licenseExpiryDate. This permanently changes the stored record, so the second
        // pass can find it.
        if (DataController.instance.parent.active_codes != null) {
            foreach (PleIQCodeInfo record in DataController.instance.parent.active_codes) {
                
                if (record.code.Contains (comparator)) {
                    if (string.IsNullOrEmpty (record.license_expiry_date)) {
                        record.license_expiry_date = DataController.instance.parent.licenseExpiryDate;
                        break;
                    }
                }
            }
        }

        // Second pass: takes the first matching active code that now has a non-empty date.
        if (DataController.instance.parent.active_codes != null) {
            foreach (PleIQCodeInfo record in DataController.instance.parent.active_codes) {

                if (record.code.Contains (comparator)) {
                    if (!string.IsNullOrEmpty (record.license_expiry_date)) {
                        Debug.Log ("<ui><grid><license> = GetStatusBook() - FOUND ACTIVE " + slug + " " + record.code);
                        foundPleIQCodeInfo = record;
                        isFound = true;
                        break;
                    }
                }
            }   
        }

        if (isFound) {

            if (!string.IsNullOrEmpty (foundPleIQCodeInfo.license_expiry_date)) {
                string expiryDate = "";

                // A literal "null" string is treated like a missing date and replaced by the
                // account-wide expiry date.
                if (foundPleIQCodeInfo.license_expiry_date != "null") {
                    expiryDate = foundPleIQCodeInfo.license_expiry_date;
                } else {
                    expiryDate = DataController.instance.parent.licenseExpiryDate;
                }
                DateTime nowTime = System.DateTime.Now;
                // Only the first ten characters are parsed with the current culture, so the time
                // part of a timestamp is ignored and the expiry is taken as midnight of that day.
                DateTime expiryTime = System.DateTime.Parse (expiryDate.Substring (0, 10));

                // The cast truncates toward zero. For example, 20.7 days gives 20, which is above
                // 15 and so ACTIVED. A value of 10.2 gives 10, which is TO_EXPIRED. A value of
                // -0.5 gives 0, which is still TO_EXPIRED. A value of -1.3 gives -1, which is
                // EXPIRED.
                daysLeftsExpiredLicense = (int)(expiryTime - nowTime).TotalDays;

                if (daysLeftsExpiredLicense > TIME_TO_EXPIRED_DAYS) {
                    Debug.Log ("<ui><grid><license> = GetStatusBook() - ACTIVED");
                    return STATUS_LICENSE.ACTIVED;
                }
                if (daysLeftsExpiredLicense >= 0) {
                    Debug.Log ("<ui><grid><license> = GetStatusBook() - TO_EXPIRED");
                    return STATUS_LICENSE.TO_EXPIRED;
                }
                Debug.Log ("<ui><grid><license> = GetStatusBook() - EXPIRED");
                return STATUS_LICENSE.EXPIRED;
            }
        } else {
            // Without an active match, the first inactive code carrying the prefix marks the book
            // EXPIRED; its date is not checked.
            if (DataController.instance.parent.inactive_codes != null) {
                foreach (PleIQCodeInfo record in DataController.instance.parent.inactive_codes) {
                    
                    if (record.code.Contains (comparator)) {
                        Debug.Log ("<ui><grid><license> = GetStatusBook() - FOUND EXPIRED " + slug + " " + record.code);
                        foundPleIQCodeInfo = record;
                        isExpired = true;
                        break;
                    }
                }
            }
            if(!isExpired){
                return STATUS_LICENSE.NEVER_USED;
            }else{
                return STATUS_LICENSE.EXPIRED;
            }
        }
        return STATUS_LICENSE.ACTIVED;
    }

    /// <summary>
    /// Returns the value left by the latest GetStatusLicenseBook call that found a dated active
    /// code. Otherwise it holds the earlier value or the default 0.
    /// </summary>
    public int GetDaysLicenseLeft(){
        return daysLeftsExpiredLicense;
    }

    /// <summary>
    /// Rebuilds itemsEnabled from active codes and products, and resets itemsNotEnabled to empty.
    /// Call it before ReviewItemsNotEnabled, or that method's results are wiped. Null code and
    /// product lists are replaced by empty ones.
    /// </summary>
    public void ReviewCodesActived(){
        Debug.Log ("<license> ReviewCodesActived()");
        itemsEnabled = new List<ITEMS> ();
        itemsNotEnabled = new List<ITEMS> ();

        if(active_codes == null)
            active_codes = new List<PleIQCodeInfo>();

        if(calbenix_products == null)
            calbenix_products = new List<CalbenixProductInfo>();
       

        foreach (PleIQCodeInfo code in active_codes) {
            // Plain home licenses enable the base item without any expiry check.
            if (code.license_type.Equals ("pleiq_home"))
                itemsEnabled.Add (ITEMS.WelveLor);
            if (code.license_type.Equals ("pleiq_home_cx")) {
				// Home "cx" codes count only while InTimeLicense accepts their date. Each code
				// then maps to at most one item, chosen by the first prefix in the chain that it
				// contains. Two codes with the same prefix add the item twice.
				if (InTimeLicense(code.license_expiry_date, true)) {

                    if (code.code.Contains ("CXA-"))
                        itemsEnabled.Add (ITEMS.TLN1);
                    else if (code.code.Contains ("CXB-"))
                        itemsEnabled.Add (ITEMS.TLN2);
                    else if (code.code.Contains ("CXC-"))
                        itemsEnabled.Add (ITEMS.LNN1);
                    else if (code.code.Contains ("CXD-"))
                        itemsEnabled.Add (ITEMS.LNN2);
                    else if (code.code.Contains ("CXE-"))
                        itemsEnabled.Add (ITEMS.BN3);
                    else if (code.code.Contains ("CXF-"))
                        itemsEnabled.Add (ITEMS.JCS1);
                    else if (code.code.Contains ("CXH-"))
                        itemsEnabled.Add (ITEMS.JCS2);
                    else if (code.code.Contains ("CXI-"))
                        itemsEnabled.Add (ITEMS.JCS3);
                    else if (code.code.Contains ("CXJ-"))
                        itemsEnabled.Add (ITEMS.CAL11);
                    else if (code.code.Contains ("CXK-"))
                        itemsEnabled.Add (ITEMS.CAL12);
                    else if (code.code.Contains ("CXL-"))
                        itemsEnabled.Add (ITEMS.CAL20);
                    else if (code.code.Contains ("CXM-"))
                        itemsEnabled.Add (ITEMS.CAL11S);
                    else if (code.code.Contains ("CXN-"))
                        itemsEnabled.Add (ITEMS.CAL12S);
                    else if (code.code.Contains ("CXO-"))
                        itemsEnabled.Add (ITEMS.CAL20S);
                    else if (code.code.Contains ("CXT-"))
                        itemsEnabled.Add (ITEMS.VAL1);
                    else if (code.code.Contains ("CXP-"))
                        itemsEnabled.Add (ITEMS.FSC45);
                    else if (code.code.Contains ("CXQ-"))
                        itemsEnabled.Add (ITEMS.FSC56);
                    else if (code.code.Contains ("CXR-"))
                        itemsEnabled.Add (ITEMS.CAL30);
                    else if (code.code.Contains ("CXS-"))
                        itemsEnabled.Add (ITEMS.CAL40);
                    else if (code.code.Contains ("CXU-"))
                        itemsEnabled.Add (ITEMS.CAL30S);
                    else if (code.code.Contains ("CXV-"))
                        itemsEnabled.Add (ITEMS.CAL40S);
				}
			}
		}

        // Product slugs map one-to-one onto items of the same name; unknown slugs are ignored and
        // no expiry is checked.
        if(calbenix_products != null) {
            foreach (CalbenixProductInfo calbenixPro in calbenix_products) {
                switch (calbenixPro.product_slug) {
                    case "APLA1":
                        itemsEnabled.Add (ITEMS.APLA1);
                    break;
                    case "APLA2":
                        itemsEnabled.Add (ITEMS.APLA2);
                    break;
                    case "APLA3":
                        itemsEnabled.Add (ITEMS.APLA3);
                    break;
                    case "ATEM1":
                        itemsEnabled.Add (ITEMS.ATEM1);
                    break;
                    case "ATEM2":
                        itemsEnabled.Add (ITEMS.ATEM2);
                    break;
                    case "ATEM3":
                        itemsEnabled.Add (ITEMS.ATEM3);
                    break;                    
                    case "ACOL1":
                        itemsEnabled.Add (ITEMS.ACOL1);
                    break;                     
                    case "AMAR1":
                        itemsEnabled.Add (ITEMS.AMAR1);
                    break;                     
                    case "ABLO1":
                        itemsEnabled.Add (ITEMS.ABLO1);
                    break;                     
                    case "ADIV1":
                        itemsEnabled.Add (ITEMS.ADIV1);
                    break;                     
                    case "AFUN1":
                        itemsEnabled.Add (ITEMS.AFUN1);
                    break;                     
                    case "ASTI1":
                        itemsEnabled.Add (ITEMS.ASTI1);
                    break;                     
                    case "ABAS1":
                        itemsEnabled.Add (ITEMS.ABAS1);
                    break;                     
                    case "ASET1":
                        itemsEnabled.Add (ITEMS.ASET1);
                    break;                     
                    case "AROM1":
                        itemsEnabled.Add (ITEMS.AROM1);
                    break;                     
                }
            }
        }
        string str = "";
        foreach (ITEMS ie in itemsEnabled) {
            str += ie.ToString()+" ";
        }
        Debug.Log ("<license><book> = ReviewCodesActived() INE: " + itemsNotEnabled.Count + " IE: " + itemsEnabled.Count +" "+ str);
    }

    /// <summary>
    /// Appends one item per inactive code to the existing list. It runs after ReviewCodesActived,
    /// which is what creates and clears that list.
    /// </summary>
    public void ReviewItemsNotEnabled(){
        if(itemsNotEnabled == null)
            itemsNotEnabled = new List<ITEMS>();

        if (inactive_codes != null) {
            
            foreach (PleIQCodeInfo code in inactive_codes) {
                ReviewItemsNotEnabledCX (code, itemsNotEnabled);
            }
        }
    }

    /// <summary>
    /// Uses the same prefix-to-item chain as ReviewCodesActived. A code with none of these prefixes
    /// adds nothing.
    /// </summary>
    public void ReviewItemsNotEnabledCX(PleIQCodeInfo pc, List<ITEMS> ie){
        if (pc.code.Contains ("CXA-"))
            ie.Add (ITEMS.TLN1);
        else if (pc.code.Contains ("CXB-"))
            ie.Add (ITEMS.TLN2);
        else if (pc.code.Contains ("CXC-"))
            ie.Add (ITEMS.LNN1);
        else if (pc.code.Contains ("CXD-"))
            ie.Add (ITEMS.LNN2);
        else if (pc.code.Contains ("CXE-"))
            ie.Add (ITEMS.BN3);
        else if (pc.code.Contains ("CXF-"))
            ie.Add (ITEMS.JCS1);
        else if (pc.code.Contains ("CXH-"))
            ie.Add (ITEMS.JCS2);
        else if (pc.code.Contains ("CXI-"))
            ie.Add (ITEMS.JCS3);
        else if (pc.code.Contains ("CXJ-"))
            ie.Add (ITEMS.CAL11);
        else if (pc.code.Contains ("CXK-"))
            ie.Add (ITEMS.CAL12);
        else if (pc.code.Contains ("CXL-"))
            ie.Add (ITEMS.CAL20);
        else if (pc.code.Contains ("CXM-"))
            ie.Add (ITEMS.CAL11S);
        else if (pc.code.Contains ("CXN-"))
            ie.Add (ITEMS.CAL12S);
        else if (pc.code.Contains ("CXO-"))
            ie.Add (ITEMS.CAL20S);
        else if (pc.code.Contains ("CXT-"))
            ie.Add (ITEMS.VAL1);
        else if (pc.code.Contains ("CXP-"))
            ie.Add (ITEMS.FSC45);
        else if (pc.code.Contains ("CXQ-"))
            ie.Add (ITEMS.FSC56);
        else if (pc.code.Contains ("CXR-"))
            ie.Add (ITEMS.CAL30);
        else if (pc.code.Contains ("CXS-"))
            ie.Add (ITEMS.CAL40);
        else if (pc.code.Contains ("CXU-"))
            ie.Add (ITEMS.CAL30S);
        else if (pc.code.Contains ("CXV-"))
            ie.Add (ITEMS.CAL40S);
    }

    /// <summary>
    /// Returns true while the date has not yet passed, and also when the date is null, empty or
    /// "null". With isCX set, an empty or "null" date is first replaced by the stored parent's
    /// licenseExpiryDate. The local flag inTime is set when the current time is later than the
    /// parsed expiry, and in that case the method returns false.
    /// </summary>
    public bool InTimeLicense(string date, bool isCX = false){
        bool inTime = false;
        if (date != null) {
            
            if ((date == "" || date == "null") && isCX) {
                date = DataController.instance.parent.licenseExpiryDate;
            }
            Debug.Log ("<license><time> - InTimeLicense() ["+date+"] " + isCX.ToString ());
            if (date != "" && date != "null") {
                currentTime = System.DateTime.Now;
                expiredTime = System.DateTime.Parse(date.Substring(0,10));

                // The current time includes the time of day, while the expiry is midnight of its
                // date. So during the expiry day itself the comparison is already positive and the
                // method returns false.
                int result = System.DateTime.Compare (currentTime, expiredTime);
                if (result < 0) {
                    inTime = false;
                } else if (result == 0) {
                    inTime = false;
                } else if (result > 0) {
                    inTime = true;
                }
                Debug.LogWarning ("<license><time> - InTimeLicense() - " + (!inTime).ToString() + " CT: " + currentTime.Date + " EXP: " + expiredTime.Date);
                if (inTime)
                    return false;
            }
        } else {
            Debug.Log ("<license><time> - InTimeLicense() date is NULL");
        }
        return true;
    }

    /// <summary>
    /// Compares each enabled item's name with the upper-cased slug. For example, "cal11s" matches
    /// ITEMS.CAL11S. itemsEnabled must already exist, so ReviewCodesActived has to run first.
    /// </summary>
    public bool ItemEnabled(string slug){
        foreach (ITEMS slugLicense in itemsEnabled) {
            if (slugLicense.ToString() == slug.ToUpper()) {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// One activation code. The code text carries a "CX?-" prefix used for book matching, and
/// license_expiry_date may be empty or the literal "null".
/// </summary>
[Serializable]
public class PleIQCodeInfo{
    public string code;
    public string license_expiry_date;
    public string license_type;

    public PleIQCodeInfo()
    {
    }
}

/// <summary>
/// One enabled product identified by slug. The license checks here never read expiry_date.
/// </summary>
[Serializable]
public class CalbenixProductInfo{
    public string product_slug;
    public string expiry_date;

    public CalbenixProductInfo()
    {
    }
}

/// <summary>
/// Per-question tallies. attempts and success are serialized totals, while the NonSerialized fields
/// are recalculated or counted for the current session only.
/// </summary>
[System.Serializable]
public class QuestionData{

    public string questionPlayed;

    public int attempts;
    public int success;
    [NonSerialized]
    public float rte;
    [NonSerialized]
    public int ach;

    [NonSerialized]
    public int atsObtained;
    [NonSerialized]
    public int scsObtained;

    /// <summary>
    /// Starts at 1 for every new instance.
    /// </summary>
    public int questionConsidered = 1;

    public QuestionData(string q){
        questionPlayed = q;
    }

    /// <summary>
    /// Raises the stored total, the session count and ChallengeController's global attempt counter
    /// together; AddSuccess does the same for successes.
    /// </summary>
    public void AddAttempt(){
        attempts++;
        atsObtained++;
        ChallengeController.instance.totalAttempts++;
    }

    public void AddSuccess(){
        success++;
        scsObtained++;
        ChallengeController.instance.totalSuccess++;
    }

    /// <summary>
    /// Clamps success to attempts, then sets rte as a percentage and ach to 1 from 50 upward. For
    /// example, 3 of 4 gives 75 and ach 1, 2 of 4 gives 50 and ach 1, and 1 of 3 gives about 33.3
    /// and ach 0. With zero attempts, success is clamped to 0, so 0/0 gives NaN and ach is 0.
    /// </summary>
    public void RefreshCalculations(){

        if (success >= attempts)
            success = attempts;
        
        rte = ((float)success / attempts) * 100f;//promedio

        if (rte >= 50f)
            ach = 1;
        else
            ach = 0;
    }

    /// <summary>
    /// Recomputes the values before returning, so the result always reflects the current counts.
    /// </summary>
    public int GetACH(){

        RefreshCalculations ();

        return ach;
    }

}

/*
* Class for School Account
*/
[System.Serializable]
public class School{
    /// <summary>
    /// Both constructors start with an empty level list; levels hold courses, which in turn hold
    /// children.
    /// </summary>
    public List<SchoolLevel> levels;

    public School()
    {
        levels = new List<SchoolLevel> ();
    }

    public School(string ids, string n, string e, string p, string ic){
        levels = new List<SchoolLevel> ();
    }
}



[System.Serializable]
public class SchoolChildLocation{
    public string level_id;
    public string course_id;
    public string child_id;

    public SchoolChildLocation()
    {
    }

    /// <summary>
    /// Parameter order is child, level, course, which differs from the field order.
    /// </summary>
    public SchoolChildLocation(string idch,string idlv, string idcr){
        child_id = idch;
        level_id = idlv;
        course_id = idcr;
    }
}
[System.Serializable]
public class SchoolCourse{

    public string id;
    public string name;
    /// <summary>
    /// Counts arrive as strings and are not derived from the children list.
    /// </summary>
    public string students_count;

    public string level_id;
    public string level_name;

    public string created_at;
    public string updated_at;

    public List<Children> children;

    /// <summary>
    /// The parameterless constructor leaves children null; only the two-argument one creates an
    /// empty list.
    /// </summary>
    public SchoolCourse()
    {
    }

    public SchoolCourse(string idc,string n){
        
        id = idc;
        name = n;
        children = new List<Children> ();
    }
}

[System.Serializable]
public class SchoolLevel{
    public string id;
    public string name;
    public string courses_count;
    public string created_at;
    public string updated_at;
   
    public List<SchoolCourse> courses;

    /// <summary>
    /// courses stays null here; the two-argument constructor creates an empty list.
    /// </summary>
    public SchoolLevel()
    {
    }

    public SchoolLevel(string idl, string n){
        
        id = idl;
        name = n;
        courses = new List<SchoolCourse> ();
    }
}

[System.Serializable]
public class SchoolUniqueAccount : User{

    public SchoolUniqueAccount()
    {
    }

    public SchoolUniqueAccount(string token, string idUser, string nameUser, string firstNameUser, string lastNameUser, string emailUser, string passwordUser, string serialUser, string typeParameterUser, bool confimedUser, string confirmedUserDate, bool activedUser, string createdUserDate, string updateUserDate, bool reportsWeeklyUser, bool emailsMarketingUser, string localeUser, string locale2User, string licenseTypeUser, string licenseExpiryDateUser, bool expiredUser, int childrenCountUser, List<string> bravefenBooks)
    {
        jwt = token;
        id = idUser;
        name = nameUser;
        first_name = firstNameUser;
        last_name = lastNameUser;
        email = emailUser;
        password = passwordUser;
        pleiq_code = serialUser;
        typeUser = typeParameterUser;
        confirmed  = confimedUser;
        confirmedAt = confirmedUserDate;
        activated = activedUser;
        created_at = createdUserDate;
        updated_at = updateUserDate;
        weeklyReports = reportsWeeklyUser;
        marketingEmails = emailsMarketingUser;
        locale = localeUser;
        locale2 = locale2User;
        licenseType = licenseTypeUser;
        licenseExpiryDate = licenseExpiryDateUser;
        expired = expiredUser;
        childrenCount = childrenCountUser;
        bravefen_books = bravefenBooks;
    }

    /// <summary>
    /// Copies the fields one by one into the SchoolUniqueAccount object that DataController already
    /// holds, so that object must exist. The bravefen_books list is shared by reference, not
    /// duplicated. role and logo_url are copied even though the constructor does not set them.
    /// </summary>
    public void SetDataSchoolUniqueAccountInController(){

        DataController.instance.schoolUniqueAccount.jwt = jwt;
        DataController.instance.schoolUniqueAccount.id = id;
        DataController.instance.schoolUniqueAccount.name = name;
        DataController.instance.schoolUniqueAccount.last_name = last_name;
        DataController.instance.schoolUniqueAccount.first_name = first_name;
        DataController.instance.schoolUniqueAccount.email = email;
        DataController.instance.schoolUniqueAccount.pleiq_code = pleiq_code;
        DataController.instance.schoolUniqueAccount.typeUser = typeUser;
        DataController.instance.schoolUniqueAccount.confirmed  = confirmed;
        DataController.instance.schoolUniqueAccount.confirmedAt = confirmedAt;
        DataController.instance.schoolUniqueAccount.activated = activated;
        DataController.instance.schoolUniqueAccount.created_at = created_at;
        DataController.instance.schoolUniqueAccount.updated_at = updated_at;
        DataController.instance.schoolUniqueAccount.weeklyReports = weeklyReports;
        DataController.instance.schoolUniqueAccount.marketingEmails = marketingEmails;
        DataController.instance.schoolUniqueAccount.locale = locale;
        DataController.instance.schoolUniqueAccount.locale2 = locale2;
        DataController.instance.schoolUniqueAccount.licenseType = licenseType;
        DataController.instance.schoolUniqueAccount.licenseExpiryDate = licenseExpiryDate;
        DataController.instance.schoolUniqueAccount.expired = expired;
        DataController.instance.schoolUniqueAccount.childrenCount = childrenCount;
        DataController.instance.schoolUniqueAccount.role = role;
        DataController.instance.schoolUniqueAccount.logo_url = logo_url;
        DataController.instance.schoolUniqueAccount.bravefen_books = bravefen_books;
    }

}
