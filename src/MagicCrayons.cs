/*
 * Acts as the parent of the crayons. It plays an intro, hides the crayons not in the current mode
 * and records which crayon is selected. When a relationship is active, it tints the related
 * Guitar, Home or Organ with that crayon's color. The static fields nameLastCrayon, modeCrayons
 * and soundAux are shared with MagicCrayon. Start sets up audio before playing sounds[0] and only
 * then applies the mode.
 */
using UnityEngine;


using TMPro;


public class MagicCrayons : Experience
{
    public MagicCrayon lastCrayonSelected;
    public static string nameLastCrayon = "";

    // include all colors
    [Header("CRAYONS")]
    // BLUE - GREEN - ORANGE - PURPLE - RED - YELLOW - BROWN - PINK
    public GameObject blue;
    public GameObject green;
    public GameObject orange;
    public GameObject purple;
    public GameObject red;
    public GameObject yellow;
    public GameObject brown;
    public GameObject pink;
    
    /// <summary>
    /// Must be set before Start; a value that matches no case, including null, falls to the default
    /// branch and hides nothing.
    /// </summary>
    public static string modeCrayons; // Activos.

    public static AudioSource soundAux;

    void Start()
    {
        this.SetAudioColors();

        sounds[0].PlayDelayed(1.0f);

        this.nodeExp = RalraRa.Relationship.GetNodeBySlug("COLOUR");
        this.SetModeCrayons(modeCrayons);
    }

    /// <summary>
    /// Each mode hides the crayons it leaves out; for example, "RYB" keeps only red, yellow and
    /// blue, and "PLEIQ" hides only brown and pink.
    /// </summary>
    public void SetModeCrayons(string m)
    {
        switch (m)
        {
            case "RGYP":
                this.HideColour(this.orange);
                this.HideColour(this.blue);
                this.HideColour(this.brown);
                this.HideColour(this.purple);
                break;

            case "RGYB":
                this.HideColour(this.orange);
                this.HideColour(this.blue);
                this.HideColour(this.pink);
                this.HideColour(this.purple);
                break;

            case "RGYBV":
                this.HideColour(this.orange);
                this.HideColour(this.brown);
                this.HideColour(this.pink);
                break;

            case "RGYO":
                this.HideColour(this.blue);
                this.HideColour(this.brown);
                this.HideColour(this.pink);
                this.HideColour(this.purple);
                break;

            case "RYB":
                this.HideColour(this.green);
                this.HideColour(this.orange);
                this.HideColour(this.brown);
                this.HideColour(this.pink);
                this.HideColour(this.purple);
                break;

            case "RGBV":
                this.HideColour(this.orange);
                this.HideColour(this.yellow);
                this.HideColour(this.brown);
                this.HideColour(this.pink);
                break;

            case "PLEIQ":
                this.HideColour(this.brown);
                this.HideColour(this.pink);                
                break;

            default:
                Debug.LogError("<experience> - Not found mode " + m);
                break;
        }
    }

    public void HideColour(GameObject obj)
    {
        obj.SetActive(false);
    }

    public void ChangeCrayon(MagicCrayon c)
    {
        this.lastCrayonSelected = c;

        // Tinting needs existing relationships and a selected crayon, and node2's slug must be one
        // of the three below.
        if (PleIQDataTrackable.ExistRelationships() && this.lastCrayonSelected != null)
        {
            // check guitar
            if (RalraRa.Relationship.currentRelation.node2.slugObject == "GUITAR_AR")
            {
                this.SerColorObject<Guitar>();
            }
            // check home
            else if (RalraRa.Relationship.currentRelation.node2.slugObject == "HOME")
            {
                this.SerColorObject<Home>();
            }
            else if (RalraRa.Relationship.currentRelation.node2.slugObject == "ORGAN")
            {
                this.SerColorObject<Organ>();
            }
        }        
    }

    private void SerColorObject<T>()
    {
        // Only an active relation tints anything.
        if (RalraRa.Relationship.currentRelation.actived)
        {
            // Picks the first active object of type T in the scene; the cast requires T to derive
            // from Experience, and such an object must exist.
            Experience obj = (Experience)FindObjectOfType(typeof(T));
            obj.SetColor(this.lastCrayonSelected.color);
        }
    }

    void SetAudioColors()
    {
        this.AddAudioSources(gameObject, 2);
        sounds = gameObject.GetComponents<AudioSource>();

        // The SoundsHandler is taken from the parent object.
        SoundsHandler handler = gameObject.transform.parent.GetComponent<SoundsHandler>();
        sounds[0].clip = handler.GetSound("magic_crayon_intro");
        sounds[1].clip = handler.GetSound("magic_crayon_touch");
        sounds[1].volume = 0.5f;

        this.SetAudioMixers(sounds, "Experience", "Character");
        // The intro source is shared statically so a crayon can replay it after it settles back
        // down.
        MagicCrayons.soundAux = sounds[0];
    }
}
