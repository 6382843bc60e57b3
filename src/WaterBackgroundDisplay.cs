using UnityEngine;

/// <summary>
/// Shows a background of water, when we are looking at the waterhole in the ar mode
/// </summary>

public class WaterBackgroundDisplay : MonoBehaviour {

    [HideInInspector]
    public string nameTrackable;

    bool show;

    public Material underwaterBG;
    public Material spaceBG;

    Material matSelected;

    Renderer uBG; // underwater background <kind of background child gameobject>

    // Use this for initialization
    void Start() {

        //if we are in standard ar
        if (!ChallengeController.instance.challengeInitiated) {

            // Takes the first child of ARCamera as the shared background renderer.
            SetBackground();

        } else {
            //if we are in challenge mode and ar mode
            if (PleIQARController.arInChallenge) {

                SetBackground();

                return;
            }

            //delete underwater scene background if the gameobject was loaded from marker
            Destroy(this);
        }
    }

    void SetBackground() {
        // Requires a GameObject named ARCamera with at least one child carrying a Renderer.
        WelveLorInfo.spaceBackground = GameObject.Find("ARCamera").transform.GetChild(0).gameObject;
        uBG = WelveLorInfo.spaceBackground.GetComponent<Renderer>();
    }

    public void SetNameTrackable(string t, int type) {
        nameTrackable = t;
        Debug.LogWarning("<ar><water><space> - SetNameTrackable() " + t);


        //Build Load
        string folder = "Prefabs/Challenges/LIN_VIS_2_Space/Materials/";        
        underwaterBG = Resources.Load(folder + "BackgroundUnderwater") as Material;
        spaceBG = Resources.Load(folder + "SpaceBackground") as Material;




        // Any type other than 0 or 1 leaves matSelected unchanged, which may be null.
        if (type == 0) {
            matSelected = underwaterBG;
        } else if (type == 1) {
            matSelected = spaceBG;
        }


    }



    // Update is called once per frame
    void Update() {
        // Nothing happens until SetNameTrackable has loaded the materials.
        if (underwaterBG != null) {
            if (!show) {

                if (PleIQTrackableEventHandler.isTracking && PleIQARController.AlreadyExistsInTrackablesList(nameTrackable)) {
                    Show();
                }//end if istracking

            } else if (show) { // if is showing


                //if we canceled ar mode through standard ar, hide
                if (DataController.instance.InStandardARMode()) {
                    if (!PleIQARController.AlreadyExistsInTrackablesList(nameTrackable))
                        Hide();
                }

                //if we cant track it anymore
                if (!PleIQTrackableEventHandler.isTracking)
                    Hide();
            }
        }
    }

    void Show() {
        show = true;
        WelveLorInfo.spaceBackground.SetActive(true);
        // uBG is set only in SetBackground, so Show needs Start to have taken a SetBackground
        // path.
        uBG.material = matSelected;       
    }

    void Hide() {
        show = false;
        WelveLorInfo.spaceBackground.SetActive(false);
    }
}
