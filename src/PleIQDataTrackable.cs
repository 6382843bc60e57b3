/*
 * Turns the name of a recognised AR marker into the content shown on that marker's GameObject.
 * LaunchExperience compares the static trackableFound with marker names fetched through the Review
 * helpers. The first branch that matches loads one of four things: a bundled experience, a
 * companion activity hub, a number scene or a blackboard. Mode checks (the Is* helpers and
 * DataController flags) choose between contents for the same marker. AddExpFromBundle and the
 * companion helpers add components to the object and register them with the caller's
 * WelveLorGeneration. All state is public static, so each call reads and overwrites values left by
 * earlier scans.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using RalraRa;
using Firebase.Analytics;
using UnityEngine.UI;
using TMPro;

public class PleIQDataTrackable : MonoBehaviour
{
    public static string lastTrackable;
    /// <summary>
    /// Name of the marker being handled. LaunchExperience calls Equals on it in every test, so it
    /// must be non-null before that call. AddCompanion also reads it for the inter/intra hub
    /// capture and for the FSC audio rule.
    /// </summary>
    public static string trackableFound;

    public static bool trackableLost;

    /// <summary>
    /// Set to true at the start of each LaunchExperience call. Nothing in this class sets it back
    /// to false.
    /// </summary>
    public static bool displayingExp;
    public static bool displayButtonNN;

    /// <summary>
    /// When true, the N cube face and BN3 marker 8 load the nnandu experience instead of the nest
    /// (or, in CAL11, the otter). The flag is read here but never written in this class.
    /// </summary>
    public static bool displayExpNN;
    /// <summary>
    /// Alternates the Cube7 'C' marker between two hubs. It starts false, so the first scan shows
    /// INTRA and sets it true; the next scan shows INTER and sets it false again, and so on.
    /// </summary>
    public static bool displayExpInter;
    public static bool switchExpIntraInter;

    public static GameObject canvasConverTLN1;
    /// <summary>
    /// Holds the pet controller canvas made when the pet cover is scanned while a pet scan is
    /// pending. Each such scan instantiates a new copy and overwrites this reference.
    /// </summary>
    public static GameObject canvasCalbenixPetAR;

    /// <summary>
    /// Value the two-number hub is about. Number branches in LNN2 or BN3 mode write it just before
    /// calling AddCompanion with HND, and PutNumberExperience later passes it to DisplayNumber, so
    /// the write must come first.
    /// </summary>
    public static int numberInHub;

    /// <summary>
    /// Marker whose GameObject receives a new WelveLorGeneration in PutEnergyExperience and
    /// PutNumberExperience. Both dereference it, so it must be assigned before either runs.
    /// </summary>
    public static TrackableBehaviour currentTrackableBehaviour;

    /// <summary>
    /// Hub type passed to AddCompanion for the two-number hub. It is used by every number marker
    /// that opens the hub and by PutHubNumberDouble.
    /// </summary>
    private static string HND = "HubNumberDouble";

    /// <summary>
    /// Names of markers counted as being tracked. EliminateTrackableInList removes one matching
    /// entry per call.
    /// </summary>
    public static List<string> trackableInTracking = new List<string> ();
    /// <summary>
    /// Active links between pairs of cubes. ExistRelationships reports whether any exist, and
    /// EliminateConnections removes every link that touches a given cube letter.
    /// </summary>
    public static List<CubeConnection> connectionsActived = new List<CubeConnection>();

    /// <summary>
    /// Slugs of experiences counted as being tracked, trimmed one entry at a time by
    /// EliminateSlugObjectInList. slugObjectTracking separately holds only the latest slug passed
    /// to AddExpFromBundle.
    /// </summary>
    [HideInInspector]
    public static List<string> slugsObjectsInTracking = new List<string>();

    /// <summary>
    /// Activity codes whose names, through ToString, are passed as the companion's slug audio.
    /// AddCompanion stores that string in cxSlugAudioHub and switches to CX audio. NOT_CONTENT_ACT
    /// is the code every AddCompanionNotContent caller passes.
    /// </summary>
    public enum ACX {
        NOT_CONTENT_EXP,
        NOT_CONTENT_ACT,
        ATLL,
        AISF,
        ACEE,
        AFPS,
        ARLC,
        ACCF,
        ATF2,
        ATLN,
        ACCH,
        ACTN,
        ACEA,
        JCLN
    }

    /// <summary>
    /// Generation and GameObject of the last LaunchExperience call. They are kept so that
    /// PutHubNumberDouble can reopen the number hub on the same marker without being passed them.
    /// </summary>
    private static WelveLorGeneration generation;
    private static GameObject currentObj;

    //New ACT_4 PA4 MW
    public static bool cal20PronounDone;
    /// <summary>
    /// cal20PronounDone and cal20IdentifyArticle lock each other out. The CAL20 pronoun marker and
    /// the CAL20 article arm of CAL11 marker 12 each run only while both flags are false, and each
    /// sets its own flag, so whichever is scanned first blocks the other.
    /// </summary>
    public static bool cal20IdentifyArticle;

    //New ACT_4 PA4 KH
    public static bool valRelation;

    //New ACT_1 PA1 MW
    public static bool cal11sVocalA;

    //-------------- CX HUB ------------
    public static INTELLIGENCE hubIntelligence;
    /// <summary>
    /// hubIntelligence and hubType hold the last hub requested through AddInfoHubCAL or
    /// AddInfoHubEldalin. Both helpers overwrite them on every call, and the character bundle is
    /// loaded right after in the callers here.
    /// </summary>
    public static string hubType;
    /// <summary>
    /// Overwritten with the slug on every AddExpFromBundle call, so it names the last experience
    /// requested. This includes inner loads made by DisplayNumber, the Eldalin companion redirect
    /// and the pet cover.
    /// </summary>
    public static string slugObjectTracking;
    /// <summary>
    /// Set true by AddInfoHubCAL, and by the companion helpers when a non-empty slug audio is
    /// passed; set false when none is passed. The calbenix arm leaves it unchanged. Its value is
    /// handed to GetCompanionPreprocessed.
    /// </summary>
    public static bool cxPlayAudioHub;
    /// <summary>
    /// Set true by AddCompanion whenever calbenix mode is active. Nothing in this class clears it.
    /// </summary>
    public static bool calbenixHubNeedAudio;
    /// <summary>
    /// Cleared at the start of each companion call. It is set true only on the path with neither
    /// calbenix mode nor a slug audio, and for FSC modes not on the two vocalized reading markers.
    /// </summary>
    public static bool playIntelligenceHubAudio;
    /// <summary>
    /// Written only when a non-empty slugAudioCompanion reaches AddCompanion or
    /// AddCompanionNotContent. On every other path the previous value stays.
    /// </summary>
    public static string cxSlugAudioHub;
    //----------------------------------
    public static bool needBackButtonHub;

    //--------------- EXP ALF ----------
    private static List<string> expEnabled;
    /// <summary>
    /// Last experience GetExperience picked from several options; the next multi-option pick is
    /// made to differ from it. It is shared by all letters and is left unchanged when only one
    /// experience is enabled.
    /// </summary>
    public static string lastWordId;
    //----------------------------------

    public static WelveLorGeneration LaunchExperience(WelveLorGeneration gen, GameObject obj)
    {
        // Stores the generation and object, marks gen as generated and raises its iteration. It
        // then walks one long if/else chain in which only the first branch whose marker name
        // equals trackableFound adds content. Inside a branch, the order of the mode checks
        // decides which content wins. If no branch matches, nothing is added and gen is still
        // returned with its iteration raised by one.
        displayingExp = true;

        // Cleared on every launch. Only the Afla energy marker and the TV marker set it back to
        // true later in this method, so after the call it reflects the current marker alone.
        PleIQTrackableEventHandler.rotate90 = false;

        // Saved for PutHubNumberDouble, which reopens the number hub on this generation and
        // object.
        generation = gen;

        currentObj = obj;

        // The caller's generation is changed in place and returned at the end. iteration therefore
        // counts launches of this one generation; PutEnergyExperience and PutNumberExperience
        // start fresh generations at 1.
        gen.generated = true;
        gen.iteration = gen.iteration + 1;

        Debug.Log("<tracking><experience> LaunchExperience: " + trackableFound);

        //***************************************** CUBES *************************************************
        //*************************************************************************************************
        if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, '1')))
        {
            // Each letter cube's digit face opens a hub for one intelligence. withCube is false
            // here, and that value reaches AddCharacterExp through AddCompanion.
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false); //LIN1
        }                
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, 'A'))) {
            //EXTRAS 
            //EXTRA HOME
            if (IsCAL11()) { AddExpFromBundle("spider", obj, gen, null, true, false); } //CAL1.1
            else if(DataController.lang == DataController.LANGUAGE.EN)
            {
                // English sessions get the apple with the guitar environment. The CAL11 test comes
                // first, so a CAL11 session gets the spider whatever the language.
                AddExpFromBundle("apple", obj, gen, "guitar", true, false);
            }
            else
            {
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so n is 0
                // or 1 with equal odds. 0 loads the airplane with its environment from the map or
                // default name; 1 forces the zeppelin environment.
                int n = UnityEngine.Random.Range(0, 2);
                if(n == 0) AddExpFromBundle("airplane", obj, gen, null, true, false);
                else AddExpFromBundle("airplane", obj, gen, "zeppelin", true, false);
            }
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, 'B')))
        {
            // Order matters: COCX with TLN2 is tested before VAL1, giving the same bamboo content
            // with addLetter false instead of true. The CAL11 whale and the ball follow. The ball
            // call uses the array overload, so only its listed paths load and no environment or
            // 'obj/prefabs/ball' path is added.
            if (DataController.instance.IsCOCX() && IsTLN2()) AddExpFromBundle("bamboo", obj, gen, "hippopotamus", false, false); //NM_1
            else if (IsVAL1()) AddExpFromBundle("bamboo", obj, gen, "hippopotamus", false, false); //VAL1
            else if (IsCAL11()) AddExpFromBundle("whale", obj, gen, null, true, false); //CAL1.1
            else AddExpFromBundle("ball", obj, gen, new string[] { "obj/names/" + DataController.lang + "/ball", "obj/prefabs/balls_ar", "obj/prefabs/ball_american", "obj/prefabs/ball_basketball", "obj/prefabs/ball_football" }, null, true); //TLN1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, 'C')))
        {
            //EXTRAS            
            if (IsCAL11()) AddExpFromBundle("rocket", obj, gen, null, true, false); //CAL1.1
            else if (IsVAL1()) AddExpFromBundle("crocodile", obj, gen, "elephant", true, false); //VAL1
            else
            {
                // modeCrayons is static. Each crayon branch sets its own value ('PLEIQ', 'RGYP',
                // 'RGYB', 'RGYBV', 'RGYO', 'RYB') before loading, so the last crayon marker
                // scanned decides it.
                MagicCrayons.modeCrayons = "PLEIQ";
                // GetExperience picks one of the experiences enabled for letter C, avoiding the
                // previous pick when there is more than one. If none is enabled it returns an
                // empty string, and that empty string is passed on as the slug.
                AddExpFromBundle(GetExperience("C"), obj, gen, null, true); //NM_1 TLN1 TLN3
            }                        
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, 'D')))
        {                    
            //EXTRAS
            if (DataController.instance.IsCOCX() && IsTLN2()) AddExpFromBundle("dinosaur", obj, gen, "elephant", false, false); //NM_1
            else if (IsCAL11()) AddExpFromBundle("dolphin", obj, gen, null, true, false); //CAL1.1
            else if (IsVAL1()) AddExpFromBundle("dinosaur", obj, gen, "elephant", true, false); //VAL1
            else AddExpFromBundle(GetExperience("D"), obj, gen, null, true); //NM_1 TLN1 TLN3            
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube1, 'E')))
        {
            //EXTRA HOME STAR
            if (IsCAL11()) AddExpFromBundle("star", obj, gen, null, true); //CAL1.1
            else AddExpFromBundle(GetExperience("E"), obj, gen, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, '2')))
        {
            AddCompanion(gen, obj, INTELLIGENCE.MUS, false); //MUS1A
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, 'F')))
        {
            //EXTRAS            
            if (IsCAL11()) AddExpFromBundle("ghost", obj, gen, null, true); //CAL1.1
            else AddExpFromBundle("flower", obj, gen, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, 'G')))
        {
            //EXTRAS            
            if (IsCAL11() || IsVAL1()) AddExpFromBundle("gorilla", obj, gen, "elephant", true, false); //CAL1.1 VAL1
            else AddExpFromBundle("guitar_ar", obj, gen, new string[] { "obj/names/guitar", "obj/prefabs/guitar_ar", "obj/prefabs/guitar_case", "env/guitar_environment" }, null, true); //TLN1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, 'H')))
        {
            // HOME app mode is tested before the CAL11 and VAL1 modes, so in HOME mode the H face
            // shows the home experience whatever cxMode holds.
            if (DataController.appMode == APPMODE.HOME) AddExpFromBundle("home", obj, gen, null, true);
            //EXTRAS
            else if (IsCAL11()) AddExpFromBundle("ant", obj, gen, "elephant", true, false); //CAL1.1
            else if (IsVAL1()) AddExpFromBundle("hippopotamus", obj, gen, null, true, false); //VAL1
            else AddExpFromBundle(GetExperience("H"), obj, gen, null, true); //NM_1 TLN1 TLN3            
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, 'I')))
        {
            //EXTRAS            
            if (DataController.lang == DataController.LANGUAGE.EN) AddExpFromBundle("igloo", obj, gen, "yeti", true, false);
            else if (IsCAL11()) AddExpFromBundle("iguana", obj, gen, "nnandu", true, false); //CAL1.1
            else AddExpFromBundle(GetExperience("I"), obj, gen, null, true); //NM_1 TLN1 TLN3            
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube2, 'J')))
        {          
            //EXTRAS            
            if (IsCAL11() || IsVAL1()) AddExpFromBundle("giraffe", obj, gen, "elephant", true, false); //CAL1.1 VAL1
            else AddExpFromBundle(GetExperience("J"), obj, gen, null, true); //NM_1 TLN1 TLN3            
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, '3')))
        {
            //EXTRAS
            AddCompanion(gen, obj, INTELLIGENCE.KIN, false); //KIN
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, 'K')))
        {
            //EXTRAS            
            if (IsCAL12()) AddExpFromBundle("koala", obj, gen, "nnandu", true, false); //CAL1.2
            else AddExpFromBundle("karate", obj, gen, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, 'L')))
        {
            //EXTRA HOME
            //EXTRAS            
            if (DataController.instance.IsNormalMode()) AddExpFromBundle(GetExperience("L"), obj, gen, null, true);
            else if (DataController.instance.IsCOCX() && IsTLN1()) AddExpFromBundle("ludo", obj, gen, "xylophone", false, false); //NM_1
            else if (IsCAL11()) AddExpFromBundle("moon", obj, gen, null, true); //CAL1.1
            else if (DataController.instance.IsCxMode()) AddExpFromBundle("lion", obj, gen, "elephant", false, false); //TLN1
            else AddExpFromBundle(GetExperience("L"), obj, gen, null, true); //NM_1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, 'M')))
        {         
            //EXTRAS            
            if (IsCICAL() || IsTLN3()) AddExpFromBundle("butterfly", obj, gen, "nest", true, false);
            else if (DataController.instance.IsCOCX() && IsTLN1()) AddExpFromBundle("monkey", obj, gen, "jaguar", false, false); //NM_1
            else if (IsCAL11()) AddExpFromBundle("mammoth", obj, gen, null, true); //CAL1.1
            else AddExpFromBundle("magic", obj, gen, new string[] { "obj/prefabs/magic", "obj/names/" + DataController.lang + "/magic", "env/magic_environment", "obj/prefabs/elephant", "obj/prefabs/flower", "obj/prefabs/jaguar", "obj/prefabs/airplane" }, null, true); //NM_1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, 'N')))
        {
            //EXTRAS
            if (!displayExpNN)
            {
                // With displayExpNN false, the N face acts like the other letter faces (otter in
                // CAL11, nest otherwise). When the flag is set, the nnandu experience replaces
                // both.
                if (IsCAL11()) AddExpFromBundle("otter", obj, gen, "nnandu", true, false); //CAL1.1
                else AddExpFromBundle("nest", obj, gen, new string[] { "env/nest_environment", "obj/names/" + DataController.lang + "/nest", "obj/prefabs/nest_nest_body", "obj/prefabs/nest_chicken_01", "obj/prefabs/nest_chicken_02", "obj/prefabs/nest_chicken_03" }, null, true); //NM_1
            }
            else
            {
                AddExpFromBundle("nnandu", obj, gen, null, true, false); //CAL1.1
            }                       
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube3, 'O')))
        {
            //EXTRAS            
            //TLN1 TLN3
            if (IsCAL11()) AddExpFromBundle("sheep", obj, gen, "nnandu", true, false); //CAL1.1
            else AddExpFromBundle(GetExperience("O"), obj, gen, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, '4')))
        {
            //EXTRAS 4then
            if (IsBN3()) AddCompanion(gen, obj, INTELLIGENCE.NAT, false, ACX.ACEE.ToString()); //NAT_BN3_1
            else AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "");
        }            
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, 'P')))
        {
            //EXTRAS            
            if (DataController.instance.IsCOCX() && IsTLN1()) AddExpFromBundle("piano", obj, gen, "xylophone", false, false); //NM_1
            else if (IsCAL11() || IsTLN3()) AddExpFromBundle("octopus", obj, gen, "turtle", true, false);  //CAL1.1
            else AddExpFromBundle("planet", obj, gen, null, true); //NM_1 TLN1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, 'Q')))
        {                     
            //NM_1
            AddExpFromBundle("quixote", obj, gen, null, true);
        }
        else if(trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, 'R')))
        {
            //EXTRAS            
            if (DataController.instance.IsCOCX() && IsTLN2()) AddExpFromBundle("rhino", obj, gen, "elephant", false, false); //NM_1
            else if (IsVAL1()) AddExpFromBundle("rhino", obj, gen, "elephant", true, false); //VAL1
            else if (IsCAL20()) AddExpFromBundle("mouse", obj, gen, "nnandu", true, false); //CAL2
            else AddExpFromBundle("robot", obj, gen, null, true); //NM_1 TLN3
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, 'S')))
        {            
            // The saturn call passes no slugEnv and no flags. The environment therefore comes from
            // the map or the default '<name>_environment' path, with addLetter false, onlySound
            // false and withCube true.
            if (DataController.instance.IsCOCX() && IsTLN1()) AddExpFromBundle("saturn", obj, gen);
            else if (IsCAL11()) AddExpFromBundle("snake", obj, gen, "nnandu", true, false); //CAL1.1
            else AddExpFromBundle("sun", obj, gen, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube4, 'T')))
        {
            //EXTRAS
            //TLN1
            if (IsCAL11()) AddExpFromBundle("bull", obj, gen, "nnandu", true, false); //CAL1.1
            else AddExpFromBundle("turtle_ar", obj, gen, "turtle", true, false); //MX1 PE1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'U')))
        {
            // In English the U face shows the umbrella in the airplane environment instead of the
            // unicorn. No mode is checked, so this holds in every cxMode.
            if (DataController.lang == DataController.LANGUAGE.EN) AddExpFromBundle("umbrella", obj, gen, "airplane", true, false);         
            else AddExpFromBundle("unicorn", obj, gen, null, true); //NM_1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'V')))
        {
            //EXTRAS            
            if (DataController.instance.IsCOCX() && IsTLN2()) AddExpFromBundle("cow", obj, gen, "hippopotamus", false, false); //NM_1
            else if (IsCAL12() || IsVAL1() || IsTLN3()) AddExpFromBundle("cow", obj, gen, "hippopotamus", true, false); //CAL1.2 VAL1 TLN3
            else AddExpFromBundle(GetExperience("V"), obj, gen, null, true); //NM_1 TLN1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'W')))
        {       
            // The CAL12 wombat takes priority over the windsurf. The log line only traces CAL12
            // scans.
            if (IsCAL12())
            {                
                Debug.Log("<cx><cal12> - " + trackableFound);
                AddExpFromBundle("wombat", obj, gen, "nnandu", true, false); //CAL1.2
            } 
            else AddExpFromBundle("windsurf", obj, gen, null, true); //NM_1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'Y')))
        {
            if (IsCAL12()) AddExpFromBundle("yeti", obj, gen, null, true); //CAL1.2
            else AddExpFromBundle("yeti", obj, gen, null, true); //NM_1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'X')))
        {
            if (IsCAL12()) AddExpFromBundle("xylophone_ar", obj, gen, null, true); //CAL 1.2
            else AddExpFromBundle("xylophone_ar", obj, gen, null, true); //NM_1
        }        
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube5, 'Z')))
        {                     
            // CAL12 gets the fox. Otherwise the zeppelin is drawn with the same 0-or-1 roll as
            // face A: 0 forces the airplane environment, 1 uses the zeppelin's own lookup.
            if (IsCAL12()) AddExpFromBundle("fox", obj, gen, "elephant", true, false); //CAL1.2
            else
            {
                int n = UnityEngine.Random.Range(0, 2);
                if(n == 0) AddExpFromBundle("zeppelin", obj, gen, "airplane", true, false); //NM_1
                else AddExpFromBundle("zeppelin", obj, gen, null, true); //NM_1
            }            
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube6, '6')))
        {
            // In normal mode the 6 face is a plain VIS hub. In any other mode it opens the
            // painting activity, and petSelected is set to 'both' before AddCompanion runs.
            if (DataController.instance.IsNormalMode()) {
                //EXTRAS
                AddCompanion(gen, obj, INTELLIGENCE.VIS, false); //VIS1
            }
            else
            {
                //LNN1 LNN2 CIMX CICO
                Challenge_VIS_NAT_1_Draw.petSelected = "both";
                // For LNN1, LNN2, CIMX and CICO, the ARLC code is passed as slug audio, so outside
                // calbenix mode AddCompanion takes its CX audio path. Other modes pass no audio
                // and fall back to intelligence audio.
                if (IsLNN1() || IsLNN2() || IsCIMX() || IsCICO()) AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "Painting", ACX.ARLC.ToString()); //CX_CALBENIX_2
                else AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "Painting"); //ES1
            }                        
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube6, '0')))
        {
            // Number markers share one pattern. In the hub modes, numberInHub is written before
            // AddCompanion opens the HubNumberDouble hub with ACTN audio, so a later
            // PutNumberExperience shows that value. Otherwise the number scene is shown at once.
            // Zero opens the hub for LNN2 only.
            if (IsLNN2()) { numberInHub = 0; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(0, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube6, '1')))
        {
            // For one to four the hub also opens in BN3 mode, unlike zero.
            if (IsLNN2() || IsBN3()) { numberInHub = 1; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(1, gen, obj); //NM1
        }
        else if (trackableFound == ReviewPQ(PleIQARController.Cube6, '2'))
        {
            // This test uses == instead of Equals. For two strings both compare content, so the
            // branch behaves like its neighbours.
            if(IsLNN2() || IsBN3()) { numberInHub = 2; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(2, gen, obj); //NM1
        }
        else if(trackableFound.Equals(ReviewPQ(PleIQARController.Cube6, '3')))
        {
            if (IsLNN2() || IsBN3()) { numberInHub = 3; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(3, gen, obj); //NM1
        }
        else if(trackableFound.Equals(ReviewPQ(PleIQARController.Cube6, '4')))
        {
            if (IsLNN2() || IsBN3()) { numberInHub = 4; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(4, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, 'C')))
        {
            // Swaps the hub and sets the UIController pair to match. Because trackableFound is
            // this Cube7 'C' marker, AddCompanion also stores the generation's GameObject as
            // companionHubInterIntra.
            if (displayExpInter) { AddCompanion(gen, obj, INTELLIGENCE.INTER, false); displayExpInter = false; UIController.intraSet = false; UIController.interSet = true; }
            else { AddCompanion(gen, obj, INTELLIGENCE.INTRA, false); displayExpInter = true; UIController.intraSet = true; UIController.interSet = false; }
        }
        else if(trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, '5')))
        {
            // Cube7 carries five to nine. Five uses the LNN2-or-BN3 test like the Cube6 digits;
            // six to nine open the hub for LNN2 only.
            if (IsLNN2() || IsBN3()) { numberInHub = 5; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(5, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, '6')))
        {
            if (IsLNN2()) { numberInHub = 6; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(6, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, '7')))
        {
            if (IsLNN2()) { numberInHub = 7; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(7, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, '8')))
        {
            if (IsLNN2()) { numberInHub = 8; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(8, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, '9')))
        {
            if (IsLNN2()) { numberInHub = 9; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }
            else DisplayNumber(9, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '8')))
        {
            //EXTRAS  
            AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "");
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '1')))
        {
            //EXTRAS            
            AddExpFromBundle("symbol_plus", obj, gen, new string[] { "obj/prefabs/symbol_plus", "obj/names/" + DataController.lang + "/addition" }, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '2')))
        {
            //EXTRAS            
            AddExpFromBundle("symbol_minus", obj, gen, new string[] { "obj/prefabs/symbol_minus", "obj/names/" + DataController.lang + "/subtraction" }, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '3')))
        {
            //EXTRAS            
            AddExpFromBundle("symbol_multiply", obj, gen, new string[] { "obj/prefabs/symbol_multiply", "obj/names/" + DataController.lang + "/multiplication" }, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '4')))
        {
            //EXTRAS            
            AddExpFromBundle("symbol_divide", obj, gen, new string[] { "obj/prefabs/symbol_divide", "obj/names/" + DataController.lang + "/division" }, null, true);
        }
        else if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube8, '5')))
        {
            //EXTRAS            
            AddExpFromBundle("symbol_equal", obj, gen, new string[] { "obj/prefabs/symbol_equal", "obj/names/" + DataController.lang + "/equals", "obj/prefabs/elephant", "obj/prefabs/dolphin", "obj/prefabs/jaguar", "obj/prefabs/turtle_ar", "obj/prefabs/unicorn", "obj/prefabs/lizard_ar", "obj/prefabs/nest_chicken_01" }, null, true);
        }
        else if(trackableFound.Equals(ReviewAF(PleIQARController.Afla, 0)))
        {
            // Set inside the branch so it stays true for this marker; every other launch clears it
            // at the top of this method.
            PleIQTrackableEventHandler.rotate90 = true;
            // Shows the energy experience with its fixed list of prefabs and names.
            // PutEnergyExperience reaches the same content on a fresh generation.
            LaunchEnergyExperience(obj, gen);
        }        
        //***************************************** CX ****************************************************
        //*************************************************************************************************
        //***************************************** TLN1 **************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 4)) || trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 5)))
        {
            // TLN1 marker 4 and TLN2 marker 5 share this branch. Both arms leave addLetter false
            // (the second by default), so the 0-or-1 roll changes only the environment: default
            // lookup or the zeppelin's.
            int n = UnityEngine.Random.Range(0, 2);
            if(n == 0) AddExpFromBundle("airplane", obj, gen, null, false);
            else AddExpFromBundle("airplane", obj, gen, "zeppelin");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 3)))
        {
            AddExpFromBundle("dolphin", obj, gen, null, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 1)) || trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 1)))
        {
            // TLN1 marker 1 and LNN2 marker 1 share the flower branch, with addLetter false.
            AddExpFromBundle("flower", obj, gen, null, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 0)))
        {
            // All three arms load the elephant. TLN1 alone also adds the pattern trace challenge
            // button at the generation's origin, after the experience is added.
            if (IsJCS1()) AddExpFromBundle("elephant", obj, gen, null, false);
            else if(IsTLN1())
            {
                AddExpFromBundle("elephant", obj, gen, null, false);
                gen.AddButtonChallenge(gen.gameObject, Vector3.zero, "KIN_VIS_Pattern_Trace_1");
            }
            else AddExpFromBundle("elephant", obj, gen, null, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 2)))
        {
            AddExpFromBundle("planet", obj, gen, null, false);
        }        
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 1)))
        {
            //TLN1
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                // In Eldalin mode the TLN1 cover also loads the rosario_vera prefab. Both calls
                // use the array overload, so only the listed paths load, with no environment or
                // name path.
                AddExpFromBundle("cover_tln1_ar", obj, gen, new string[] { "obj/prefabs/cover_tln1_ar", "obj/prefabs/elephant", "obj/prefabs/rosario_vera" });
            }
            else
            {
                AddExpFromBundle("cover_tln1_ar", obj, gen, new string[] { "obj/prefabs/cover_tln1_ar", "obj/prefabs/elephant" });
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 7)))
        {
            // FSC45 opens the VIS pattern trace hub with no slug audio. Every other mode opens the
            // KIN tracing hub with the ATLL code as slug audio.
            if(DataController.instance.IsFSC45()) AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "KIN_VIS_Pattern_Trace_1");
            else AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "TracingUpLow", ACX.ATLL.ToString()); //KIN_2_enhanced
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 8)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "CursiveUp", ACX.ATLL.ToString()); //KIN_3_Part1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 9)))
        {
            // In TLN3, marker 9 opens the LIN HubMPNV hub. In every other mode it opens the
            // lowercase cursive tracing hub with ATLL audio.
            if (IsTLN3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "HubMPNV");
            else AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "CursiveLow", ACX.ATLL.ToString()); //KIN_3_Part2
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 14)))
        {
            // FSC56_T2 replaces the cards hub with the alphabet spiral hub and passes no slug
            // audio, so it gets intelligence audio instead of the AISF code.
            if (DataController.instance.IsFSC56_T2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_1_Alphabet_Spiral");
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "Cards", ACX.AISF.ToString()); //LIN_1_Part1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN1, 5)))
        {
            // RGYP is the crayon mode for the TLN1 colour marker. It stays in the static until
            // another crayon branch overwrites it.
            MagicCrayons.modeCrayons = "RGYP";
            AddExpFromBundle("colour", obj, gen, null, false, false); //TLN_ActMabelColor
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 2)))
        {
            //TLN2
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                // This array-overload call passes slugEnv null with addLetter, onlySound and
                // withCube false. Outside Eldalin mode, the second overload builds prefab,
                // environment and name paths for cover_tln2_ar with the same flags.
                AddExpFromBundle("cover_tln2_ar", obj, gen, new string[] { "obj/prefabs/cover_tln2_ar", "obj/prefabs/rosario_vera" }, null, false, false, false);
            }
            else
            {
                AddExpFromBundle("cover_tln2_ar", obj, gen, null, false, false, false);
            }
        }
        //**************************** TLN2 ****************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 19)))
        {
            //MARKER_TLN2_LIN_19 //LNN1 LNN2 LNN3
            //LIN2
            if (IsCAL12())
            {
                // For CAL12 and CAL20, AddInfoHubCAL stores the hub intelligence and type before
                // the character bundle for that level is added. FSC56 and the default open
                // ordinary companion hubs instead.
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_2_Space_Words_K");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            } 
            else if (IsCAL20())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Space_Letters_Handwritten_1");
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
            else if (DataController.instance.IsFSC56())
            {
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_2_Space_Words_FSC_1"); //FSC_trackable_6_Spaces_Words
            }
            else
            {
                // The default arm passes the AFPS code, so the letters space hub plays CX audio
                // outside calbenix mode.
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LettersSpace", ACX.AFPS.ToString()); //TLN_ActLett
            }
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 4)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.MUS, false, "MusicalNotes", ACX.JCLN.ToString()); //MUS_TLN2_JCLN_musical_notes
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 0)))
        {
            // FSC45 and the default pass the ACEE code and so use CX audio. FSC56 passes none and
            // uses intelligence audio.
            if(DataController.instance.IsFSC45()) AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "NAT_KIN_1_Recycle", ACX.ACEE.ToString()); //FSC_trackable_34_recycle
            else if(DataController.instance.IsFSC56()) AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "NAT_KIN_Recycle_Ocean_1"); //NAT_8_Ocean_pollution
            else AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "Recycle", ACX.ACEE.ToString()); //NAT_TLN2_ACEE_recycle 4then
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 3)))
        {
            //EXTRASS
            if (IsLNN2()) AddExpFromBundle("ball", obj, gen, new string[] { "obj/names/" + DataController.lang + "/ball", "obj/prefabs/balls_ar", "obj/prefabs/ball_american", "obj/prefabs/ball_basketball", "obj/prefabs/ball_football" }); //LNN2
            else AddExpFromBundle("ball", obj, gen, new string[] { "obj/names/" + DataController.lang + "/ball", "obj/prefabs/balls_ar", "obj/prefabs/ball_american", "obj/prefabs/ball_basketball", "obj/prefabs/ball_football" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 1)))
        {
            // RGYB is the crayon mode for TLN2 marker 1.
            MagicCrayons.modeCrayons = "RGYB";
            AddExpFromBundle("colour", obj, gen, null, false, false); //TLN_ActMabelColor
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TLN2, 2)))
        {
            AddExpFromBundle("volcano", obj, gen, null, false);
        }
        //*****************************************ROSARIO COVER LNN1 CAP 1*****************************************

        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 3)))
        {
            //LNN1
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                // In Eldalin mode the cover alternates on each scan: first the Rosario Vera
                // scene, then the normal cover, then the scene again. The flag is shared by the
                // LNN1 and LNN2 covers, so scanning one of them affects the other.
                if (!Rosario_Vera.readyScene1)
                {
                    // The array holds the scene and its four props. It is loaded through the first
                    // overload with default flags, so withCube stays true.
                    AddExpFromBundle("rosario_vera_scene_1", obj, gen, new string[] { "obj/prefabs/rosario_vera_scene_1", "obj/prefabs/rosario_vera", "obj/prefabs/chair", "obj/prefabs/rosario_vera_blackboard", "obj/prefabs/rosario_vera_companion" });
                    Rosario_Vera.readyScene1 = true;
                }
                else
                {
                    Rosario_Vera.readyScene1 = false;
                    AddExpFromBundle("cover_lnn1_ar", obj, gen, new string[] { "obj/prefabs/cover_lnn1_ar", "obj/prefabs/turtle_ar" });
                }
            }
            else
            {
                // Outside Eldalin mode the LNN1 cover always loads with the turtle prop.
                AddExpFromBundle("cover_lnn1_ar", obj, gen, new string[] { "obj/prefabs/cover_lnn1_ar", "obj/prefabs/turtle_ar" });
            }
        }   
        //***************************************** LNN1 ****************************************************      
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 6)))
        {
            // LNN3 replaces this marker with the MAT numbers hub, which has no slug audio. Other
            // modes open the KIN numbers and shapes hub with ATLN audio.
            if(IsLNN3()) AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "KIN_MAT_2_Numbers");
            else AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "NumbersShapes", ACX.ATLN.ToString()); 
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 3)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "TracingShapes", ACX.ATF2.ToString());
        }     
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 2)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "Balloons", ACX.ACCF.ToString());
        }     
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 16)))
        {
            // FSC45 swaps the counting activity for the animals one but keeps the ACCH audio code.
            if (DataController.instance.IsFSC45())AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "MAT_NAT_1_Animals", ACX.ACCH.ToString()); //FSC_trackable_49_animals        
            else AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "Counting", ACX.ACCH.ToString());
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 1)))
        {
            // RGYBV is the crayon mode for LNN1 marker 1.
            MagicCrayons.modeCrayons = "RGYBV";
            AddExpFromBundle("colour", obj, gen, null, false, false); //TLN_ActMabelColor
        }   
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 9)))
        {
            // LNN1 marker 9 is a number marker. In BN3 or LNN2 it stores 4 in numberInHub and
            // opens the two-number hub; otherwise it shows 4 at once. Markers 12, 14 and 15 below
            // do the same for 7, 9 and 10, but for LNN2 only.
            if (IsBN3() || IsLNN2()) { numberInHub = 4; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(4, gen, obj); //NM1
        }   
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 12)))
        {
            if (IsLNN2()) { numberInHub = 7; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(7, gen, obj); //NM1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 14)))
        {
            if (IsLNN2()) { numberInHub = 9; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(9, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN1, 15)))
        {
            if (IsLNN2()) { numberInHub = 10; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(10, gen, obj); //NM1
        }       
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 4)))
        {
            //LNN2
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                // Same alternation as the LNN1 cover, sharing readyScene1. The cover arm loads
                // cover_lnn2_ar through the second overload with addLetter, onlySound and withCube
                // false.
                if (!Rosario_Vera.readyScene1)
                {
                    AddExpFromBundle("rosario_vera_scene_1", obj, gen, new string[] { "obj/prefabs/rosario_vera_scene_1", "obj/prefabs/rosario_vera", "obj/prefabs/chair", "obj/prefabs/rosario_vera_blackboard", "obj/prefabs/rosario_vera_companion" });
                    Rosario_Vera.readyScene1 = true;
                }
                else
                {
                    Rosario_Vera.readyScene1 = false;
                    AddExpFromBundle("cover_lnn2_ar", obj, gen, null, false, false, false);
                }
            }
            else
            {
                AddExpFromBundle("cover_lnn2_ar", obj, gen, null, false, false, false);
            }            
        }
        //*****************************LNN2**********************************

        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 27)))
        {
            // LNN3 opens the set sum hub without audio; other modes open the LNN2 counting hub
            // with ACCH audio.
            if(IsLNN3()) AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "MAT_VIS_3_Sum_Sets");
            else AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "CountingLNN2", ACX.ACCH.ToString()); 
        }
        else if(trackableFound.Equals((ReviewCX(PleIQARController.CX_LNN2, 0))))
        {
            // RGYO is the crayon mode for LNN2 marker 0.
            MagicCrayons.modeCrayons = "RGYO";
            AddExpFromBundle("colour", obj, gen, null, false, false); //TLN_ActMabelColor
        }      
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 3)))
        {
            // Both arms load the lizard; outside LNN2, addLetter is true. When IsMXCX holds,
            // AddExpFromBundle also switches the name audio to the chameleon and adds its name
            // path.
            if (IsLNN2())
            {
                AddExpFromBundle("lizard_ar", obj, gen, null, false);
            }
            else
            {
                AddExpFromBundle("lizard_ar", obj, gen, null, true, false);
            }
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 17)))
        {
            // LNN2 markers 17 to 26 map to the numbers 11 to 20 (marker index minus 6). Example:
            // marker 23 gives 17. Every value reached has its own Number component in
            // DisplayNumber.
            if (IsLNN2()) { numberInHub = 11; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(11, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 18)))
        {
            if (IsLNN2()) { numberInHub = 12; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(12, gen, obj); //NM1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 19)))
        {
            if (IsLNN2()) { numberInHub = 13; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(13, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 20)))
        {
            if (IsLNN2()) { numberInHub = 14; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(14, gen, obj); //NM1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 21)))
        {
            if (IsLNN2()) { numberInHub = 15; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(15, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 22)))
        {
            if (IsLNN2()) { numberInHub = 16; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); } else DisplayNumber(16, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 23)))
        {
            if (IsLNN2()) { numberInHub = 17; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }  else DisplayNumber(17, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 24)))
        {
            if (IsLNN2()) { numberInHub = 18; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }  else DisplayNumber(18, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 25)))
        {
            if (IsLNN2()) { numberInHub = 19; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }   else DisplayNumber(19, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 26)))
        {
            if (IsLNN2()) { numberInHub = 20; AddCompanion(gen, obj, INTELLIGENCE.MAT, false, HND, ACX.ACTN.ToString()); }  else DisplayNumber(20, gen, obj); //NM1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 28)))
        {
            //EXTRAS
            if (IsBN3()) AddExpFromBundle("robot", obj, gen, null, false, true); //BN3
            else if (IsLNN2()) AddExpFromBundle("robot", obj, gen, null, false); //LNN2
            else AddExpFromBundle("robot", obj, gen, null, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_LNN2, 30)))
        {
            // Marker 30 shows 7 in every mode and never opens the hub.
            DisplayNumber(7, gen, obj); //NM1
        }
        //***************************************** BN3 ****************************************************      
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 3)))
        {
            //EXTRAS            
            AddExpFromBundle("guitar_ar", obj, gen, new string[] { "obj/names/guitar", "obj/prefabs/guitar_ar", "obj/prefabs/guitar_case", "env/guitar_environment" }); //BN3
        }   
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 11)))
        {
            // Same 0-or-1 airplane roll as elsewhere, here with addLetter true and onlySound
            // false.
            int n = UnityEngine.Random.Range(0, 2);
            if(n == 0) AddExpFromBundle("airplane", obj, gen, null, true, false); //BN3
            else AddExpFromBundle("airplane", obj, gen, "zeppelin", true, false); //BN3
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 12)))
        {
            AddExpFromBundle("elephant", obj, gen, null, true, false); //BN3
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 13)))
        {
            AddExpFromBundle("organ", obj, gen, null, false, false); //BN3
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 14)))
        {
            AddExpFromBundle("island", obj, gen, null, true, false); //BN3
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 15)))
        {
            AddExpFromBundle("unicorn", obj, gen, null, true, false); //BN3
        }
        //MARKERS CARATULAS
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 0)))
        {
            //BN3
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                // In Eldalin mode the BN3 cover uses the array overload with default flags
                // (withCube true). Otherwise it uses the second overload with withCube false.
                AddExpFromBundle("cover_bn3_ar", obj, gen, new string[] { "obj/prefabs/cover_bn3_ar", "obj/prefabs/rosario_vera" });
            }
            else
            {
                AddExpFromBundle("cover_bn3_ar", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 5)))
        {
            // The ACEA code makes the magic words hub play CX audio outside calbenix mode.
            AddCompanion(gen, obj, INTELLIGENCE.INTER, false, "MagicWords", ACX.ACEA.ToString()); //BN3_INTER
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 1)))
        {
            // RYB is the crayon mode for BN3 marker 1.
            MagicCrayons.modeCrayons = "RYB";
            AddExpFromBundle("colour", obj, gen, null, false, false); //BN3
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 8)))
        {            
            // Same displayExpNN switch as the N cube face, here for BN3 marker 8. The nest loads
            // through the array overload with addLetter true.
            if (!displayExpNN)
            {
                AddExpFromBundle("nest", obj, gen, new string[] { "env/nest_environment", "obj/names/" + DataController.lang + "/nest", "obj/prefabs/nest_nest_body", "obj/prefabs/nest_chicken_01", "obj/prefabs/nest_chicken_02", "obj/prefabs/nest_chicken_03" }, null, true); //BN3
            }
            else
            {
                AddExpFromBundle("nnandu", obj, gen, null, false);
            }     
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 0)))
        {
            // In JCS3 the cat marker shows the cat experience with addLetter true. In other modes
            // petSelected is set to 'cat' before the painting hub opens with ARLC audio.
            if (IsJCS3()) AddExpFromBundle("cat", obj, gen, null, true, false);
            else
            {
                Challenge_VIS_NAT_1_Draw.petSelected = "cat";
                AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "PaintingCat", ACX.ARLC.ToString()); //CX_CALBENIX_3 BN3
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 6)))
        {
            // Same as the cat marker with 'dog', except that the JCS3 dog call leaves addLetter
            // false.
            if (IsJCS3()) AddExpFromBundle("dog", obj, gen, null, false);
            else
            {
                Challenge_VIS_NAT_1_Draw.petSelected = "dog";
                AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "PaintingDog", ACX.ARLC.ToString()); //CX_CALBENIX_3 BN3
            }
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 4)))
        {
            // BN3 passes onlySound true with addLetter false; other modes use the defaults. The
            // yeti marker below follows the same split.
            if (IsBN3()) AddExpFromBundle("sun", obj, gen, null, false, true);
            else AddExpFromBundle("sun", obj, gen, null, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 10)))
        {
            // Opens the BN3 shape tracing hub with the same ATF2 audio code as LNN1 marker 3.
            AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "TracingShapesBN3", ACX.ATF2.ToString()); //KIN BN3
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_BN3, 9)))
        {
            if (IsBN3()) AddExpFromBundle("yeti", obj, gen, null, false, true);
            else AddExpFromBundle("yeti", obj, gen, null, false);
        }
        //***************************************** JCS1 **************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 5)))
        {
            // The JCS1 cover loads only the cover and the companion prefab listed here.
            AddExpFromBundle("cover_jcs1_ar", obj, gen, new string[] { "obj/prefabs/cover_jcs1_ar", "obj/prefabs/companion_gus" });
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 0)))
        {
            // JCS2 and VAL1 reuse JCS1 marker 0 for other LIN hubs. The first matching mode wins,
            // so a JCS2 session never reaches the VAL1 check.
            if(IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_INS2");
            else if (IsVAL1()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_MAT_Count_Syllables_Filling_4");
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_INS1");
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 1)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_CNS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 2)))
        {
            // CIJCS gets blackboard 5 and every other mode blackboard 1. AddBlackboard builds no
            // dependency list.
            if (IsCIJCS()) AddBlackboard("blackboard_sound_5", obj, gen);
            else AddBlackboard("blackboard_sound_1", obj, gen);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 3)))
        {
            AddExpFromBundle("ghost", obj, gen, null, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 4)))
        {
            // JCS2 sessions get the level-two hub; every other mode gets the JCS1 hub.
            if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_CS3");
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_CS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 5)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_CS2");
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 6)))
        {
            // Tested in this order: JCS2, then FSC45, then the default JCS1 hub.
            if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_IS2");
            else if (DataController.instance.IsFSC45())
            {
                Debug.Log("<cx><fsc45> Sílaba Inicial");
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Initial_Syllable_1"); //FSC45 TLN1 SI Play
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_IS1");
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 7)))
        {
            // The InfoTypeLetters value carries a syllable type and a letter group to
            // PrepareExperience as itl. Here addLetter is true, onlySound false and withCube true.
            AddExpFromBundle("rocket", obj, gen, null, true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "co")); //JCS1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 8)))
        {
            // The rhino uses the elephant environment and carries the 'te' syllable group.
            AddExpFromBundle("rhino", obj, gen, "elephant", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "te")); //TLN1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 9)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_FS1");
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 10)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_MS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 11)))
        {
            // JCS3 and the CIJCS, CIMX, CICO and trial modes all open JCS3_MAS2. Only the
            // remaining modes get JCS1_MAS1.
            if (IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_MAS2");
            else if (IsCIJCS() || IsCIMX() || IsCICO() || DataController.instance.InTrialdMode()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_MAS2");
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_MAS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 12)))
        {
            // JCS2 gets its own hub for marker 12; all other modes get the JCS1 one.
            if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_VI2");
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_VI1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 13)))
        {
            //EXTRAS
            if(IsJCS1()) AddExpFromBundle("shark", obj, gen, "turtle", false, true); //TLN1            
            
            else if (DataController.instance.IsFSC56()) AddExpFromBundle("shark", obj, gen, "turtle", true, false); //TLN1 FSC_T1
            else AddExpFromBundle("shark", obj, gen, "turtle", false, false); //TLN1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 14)))
        {
            // Tested in order: JCS3, JCS2, CIJCS or trial, CAL11, CAL12, VAL1, then the default.
            // The first match decides what marker 14 shows.
            if (IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_SMR1");
            else if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_VIR2");
            else if (IsCIJCS() || DataController.instance.InTrialdMode()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_SMR1");
            else if (IsCAL11())
            {
                Debug.Log("<ar><tracking><arcontroller> CASE CAL11");
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Syllable_Word_1"); //LIN2
                // In CAL11 the hub is carried by the cx_cal11_max bundle, loaded right after the
                // hub info is stored.
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false); //MAX
            }
            else if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Read_Relation_1");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
            else if (IsVAL1())
            {
                // In VAL1 the rhyme hub opens only while valRelation is false. This branch reads
                // the flag but does not set it, unlike VAL1 marker 58, which sets it when it opens
                // the same hub.
                if(valRelation == false) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Recognize_Words_Rhyme_1"); //4 July VAL1
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_VIR1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 15)))
        {
            if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Read_Relation_Words_1");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
            else if (IsVAL1())
            {
                // VAL1 opens the second read relation hub as a companion, while CAL12 stores the
                // first one through AddInfoHubCAL.
                Debug.Log("<cx><val1> - " + trackableFound);
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_KIN_Read_Relation_Words_2");
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_VFR1");  
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 16)))
        {
            // JCS2 gets blackboard 3; every other mode gets blackboard 2.
            if (IsJCS2()) AddBlackboard("blackboard_sound_3", obj, gen);
            else AddBlackboard("blackboard_sound_2", obj, gen);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 17)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_VS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 18)))
        {
            // Tested in order: JCS3, JCS2, CIJCS or trial (which reuses the JCS2 hub), FSC45, then
            // JCS1.
            if (IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_VSC3");
            else if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_VSC2");
            else if (IsCIJCS() || DataController.instance.InTrialdMode()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_VSC2");
            else if (DataController.instance.IsFSC45())
            {
                Debug.Log("<cx><fsc45> Sonido Final Vocálico LIN_VIS_Vowel_Sequence_Cards_1");
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Vowel_Sequence_Cards_1"); //FSC45
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_VSC1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS1, 19)))
        {
            //LEVEL 4
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS1_CC1");
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_OTHERS, 0)))
        {
            // The final page loads all three JCS covers and the companion prefab as listed, with
            // no environment or name path.
            AddExpFromBundle("final_page_jcs1_ar", obj, gen, new string[] { "obj/prefabs/final_page_jcs1_ar", "obj/prefabs/cover_jcs1_ar", "obj/prefabs/cover_jcs2_ar", "obj/prefabs/cover_jcs3_ar", "obj/prefabs/companion_gus"});
        }
        //MARKERS CARATULAS
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 6)))
        {
            AddExpFromBundle("cover_jcs2_ar", obj, gen, new string[] { "obj/prefabs/cover_jcs2_ar", "obj/prefabs/companion_gus" });
        }
        //***************************************** JCS2 **************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 1)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_SOK1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 3)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_CNS2");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 6)))
        {
            // The star uses addLetter false and onlySound false with its own environment lookup.
            AddExpFromBundle("star", obj, gen, null, false, false); //JCS2 TLN1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 7)))
        {
            // JCS3 takes priority. CAL20 then stores the Fr/Fl hub for the cx_cal20_rex bundle,
            // and the rest open JCS2_CFS1.
            if (IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_CFS2");
            else if (IsCAL20())
            {                
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Consonantal_Groups_Find_Fr_Fl");
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_CFS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 8)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_MS2");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 9)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_OBS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 10)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_OBS2");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 12)))
        {
            AddExpFromBundle("uranus", obj, gen, null, false, false); //JCS2 TLN1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 14)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_COS1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 16)))
        {
            // The lion always loads. FSC56, CIMX and CICO also add the ecosystem challenge button
            // half a unit above the generation's origin.
            AddExpFromBundle("lion", obj, gen, "elephant", true, false); //JCS2
            if(DataController.instance.IsFSC56() || DataController.instance.IsCIMX() || DataController.instance.IsCICO()) gen.AddButtonChallenge(gen.gameObject, new Vector3(0f, 0.5f, 0f), "NAT_VIS_1_Ecosystem");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 17)))
        {
            AddBlackboard("blackboard_sound_4", obj, gen);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 18)))
        {           
            // Players from Chile get this hub only in JCS2; others get it in JCS2 or JCS3. In any
            // other mode this marker adds nothing.
            if (DataController.instance.FromChile())
            {
                if(IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_GIC1"); //Romper consonante inicial
            }
            else
            {              
                if(IsJCS2() || IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_GIC1"); //Romper consonante inicial
            }                       
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 19)))
        {            
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_GFC1"); //Romper con silaba final
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 20)))
        {            
           AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_GMC1"); //Romper con silaba media
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS2, 21)))
        {
            // Outside JCS3, JCS2, CIJCS and trial mode this marker adds nothing.
            if (IsJCS3()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_SFS1"); //Sustituir silaba final
            else if (IsJCS2()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS2_PHS1"); //Sustituir silaba final
            else if (IsCIJCS() || DataController.instance.InTrialdMode()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_SFS1"); //Sustituir silaba final
        }
        //MARKERS CARATULAS
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 7)))
        {
            // The JCS3 cover loads only the cover and the companion prefab listed.
            AddExpFromBundle("cover_jcs3_ar", obj, gen, new string[] { "obj/prefabs/cover_jcs3_ar", "obj/prefabs/companion_gus" }); 
        }
        //***************************************** JCS3 **************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_CNS3");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 1)))
        {
            //EXTRAS       
            if (DataController.instance.IsFSC56()) AddExpFromBundle("fish", obj, gen, "turtle", true, false); //TLN1 FSC_T1
            else AddExpFromBundle("fish", obj, gen, "turtle", false, false); //TLN1      
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 2)))
        {
            if (DataController.instance.IsFSC56()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Memorice_Initial_Syllable_1"); //FSC_T1
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_MIS1"); //Memorizar Sílaba Inicial
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 3)))
        {            
            // FSC45_T2 replaces the word-making hub with the MAT cells hub.
            if(DataController.instance.IsFSC45_T2()) AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "MAT_NAT_1_Cells"); //FSC_T2
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_FNW1"); //Fabricar Nuevas Palabras
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 5)))
        {
            //EXTRAS
            AddExpFromBundle("butterfly", obj, gen, "nest", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "sa")); //JCS3
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 7)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_OBS3");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 10)))
        {
            if (DataController.instance.IsFSC56()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Vocal_Medial_Final_Filling_1"); //FSC_T1
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_VMF1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 12)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_SCC1"); //Sílabas con Cambio de Consonante
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 13)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_CSC1"); //Cadena Silábica con Sentido
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 14)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_ICT1"); //Inicia con Título
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 15)))
        {
            //EXTRAS           
            AddExpFromBundle("gorilla", obj, gen, "elephant", true, false); //TLN1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 16)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_FCS1"); //Final de Cadena con Sentido
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 17)))
        {
            // AddExpKite prepares this slug through PrepareOther, as for a blackboard, with no
            // dependency list.
            AddExpKite("lin_vis_medial_consonant_exp_1", obj, gen);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 18)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_CSC2"); //Sonido Completo 
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 19)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_PHS1"); //Parear Sílaba Final
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 20)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_MAIS1"); //Medio Audible Inicio Sílaba
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 21)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_PHA1"); //Parear Sílaba Inicial
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 22)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_PHS2"); //Parear Sílaba Final
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 23)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_PHI2"); //Parear Sílaba Inicial
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 24)))
        {
            // CAL12 and CICAL store the Gr consonant group hub for the cx_cal12_abril bundle.
            // Every other mode opens JCS3_ISS1.
            if (IsCAL12() || IsCICAL())
            {                
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Consonantal_Groups_Read_Gr");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_ISS1"); //Identificar Sonido Silábico
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 25)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_BWS"); //Brico - Sílabas
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_JCS3, 26)))
        {
            // Under FSC56 this marker opens the information integration hub under the NAT
            // intelligence with no audio slug.
            if (DataController.instance.IsFSC56())
            {
                Debug.Log("<cx><fsc56> 2 + 4");
                AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "LIN_VIS_Information_Integration_Cards_FSC_MX"); //FSC_T1
            }
            else AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_IIC1"); //Integracion de Información
        }
        //**************************** COVERS WITH CAL 1.x ***************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 8)))
        {
            // CX covers 8, 9 and 10 all set typeCover to 1 and load the same rainbow cover with
            // cx_cal11_max. The static is set before the bundle is added.
            Cover_CAL11.typeCover = 1; //VOCAL E WITH CAL 1.x
            AddExpFromBundle("rainbow_cover_cal", obj, gen, new string[] { "obj/prefabs/rainbow_cover_cal", "obj/prefabs/cx_cal11_max" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 9)))
        {
            Cover_CAL11.typeCover = 1; // VOCAL E WITH CAL 1.x
            AddExpFromBundle("rainbow_cover_cal", obj, gen, new string[] { "obj/prefabs/rainbow_cover_cal", "obj/prefabs/cx_cal11_max" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 10)))
        {
            Cover_CAL11.typeCover = 1; // VOCAL E WITH CAL 1.x
            AddExpFromBundle("rainbow_cover_cal", obj, gen, new string[] { "obj/prefabs/rainbow_cover_cal", "obj/prefabs/cx_cal11_max" });
        }
        //***************************************** CXCAL 1.1 *************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 0)))
        {
            // Makes the vowel hub open once. The first scan of marker 0 or 45 sets cal11sVocalA
            // and loads the character; later scans of either marker add nothing until the flag is
            // cleared.
            if (!cal11sVocalA)
            {
                cal11sVocalA = true;
                // The secondary mode in PlayerPrefs chooses the hub. 'c11s' gives the script
                // letters hub; any other stored value, or a missing key, gives the cursive one.
                if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
                else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }                
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 45)))
        {
            if (!cal11sVocalA)
            {
                cal11sVocalA = true;
                if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
                else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 1)))
        {
            // Markers 1 to 4 repeat the script/cursive choice without the once-only flag, so every
            // scan loads the character again.
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
            else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 2)))
        {
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
            else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 3)))
        {
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
            else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 4)))
        {
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Script_Letters_Pair_Vocals");
            else AddInfoHubCAL(INTELLIGENCE.KIN, "KIN_LIN_Cursive_Letters_Pair_Vocals");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 5)))
        {
            // Tested in order: CAL12, FSC45, default. FSC45 opens a VIS companion hub, while the
            // other two store a CAL hub before loading a character.
            if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Words_1");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }           
            else if (DataController.instance.IsFSC45())
            {
                AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "VIS_KIN_Identify_Patterns_1");
            }
            else
            {
                // The default arm uses a CAL hub with cx_cal11_max in any mode that is neither
                // CAL12 nor FSC45.
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Words_1");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }                       
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 6)))
        {
            // Consonant pairing hub, script for 'c11s' and cursive otherwise, stored under LIN
            // where the vowel markers use KIN.
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c11s") AddInfoHubCAL(INTELLIGENCE.LIN, "KIN_LIN_Script_Letters_Pair_Consonants");
            else AddInfoHubCAL(INTELLIGENCE.LIN, "KIN_LIN_Cursive_Letters_Pair_Consonants");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);            
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 7)))
        {
            // Only CAL11 and CAL20 show content for marker 7; other modes add nothing.
            if (IsCAL11())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Image_Article_1");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
            else if (IsCAL20())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Article_2");
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 8)))
        {
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 9)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Words_3");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 10))) 
        {
            // In CAL20 this marker has no content and shows the not-content companion. Otherwise
            // the article hub opens unless the CAL20 pronoun scene has already run.
            if (IsCAL20())
            {
                AddCompanionNotContent(gen, obj, INTELLIGENCE.LIN, false, "", ACX.NOT_CONTENT_ACT.ToString());
            }
            else
            {
                if (!cal20PronounDone)
                {
                    AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Image_Article_2");
                    AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
                }                
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 11)))
        {
            // CAL11 or CICAL loads the start-letter hub with cx_cal11_max, and CAL12 loads it with
            // cx_cal12_abril. Other modes add nothing.
            if(IsCAL11() || IsCICAL())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_2");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            } 
            else if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_4");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 12)))
        {
            // CAL11 opens the article hub at once. CAL20 opens its article hub only once, and only
            // if the pronoun scene has not claimed the slot first.
            if (IsCAL11())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Article_1");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
            else if (IsCAL20())
            {
                if (!cal20PronounDone && !cal20IdentifyArticle)
                {
                    // Claims the article slot; CAL20 marker 30 tests this flag and then adds
                    // nothing.
                    cal20IdentifyArticle = true;
                    Debug.Log("<ar><tracking> - Show Hub");
                    AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Article_3");
                    AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
                }
                else
                {
                    // Reached once the pronoun scene has run or this article hub has already
                    // opened.
                    Debug.Log("<ar><tracking> - Not show, other is displayed");
                }
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 13)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Words_2");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 14)))
        {
            // Tested in order: CAL12, FSC56, default. FSC56 opens an ordinary companion hub for
            // the letter search.
            if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_3");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
            else if (DataController.instance.IsFSC56())
            {
                Debug.Log("<cx><fsc56> SOPA LETRAS");
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_KIN_Discover_Words_Start_Letter_8");
            }
            else
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_7");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 15)))
        {
            // CAL20 shows the not-content companion; every other mode opens the F words hub.
            if (IsCAL20())
            {
                AddCompanionNotContent(gen, obj, INTELLIGENCE.LIN, false, "", ACX.NOT_CONTENT_ACT.ToString());
            }
            else
            {
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Read_Words_F_1");
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 16)))
        {
            // CAL11 or CICAL loads the strong/soft R hub with cx_cal11_max, and CAL20 with
            // cx_cal20_rex. Other modes add nothing.
            if (IsCAL11() || IsCICAL())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Strong_Soft_R_1");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
            else if (IsCAL20())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Strong_Soft_R_2");
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 17)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Words_RR_1");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 18)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Form_Words_Contain_1");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 19)))
        {
            // QUADAVIK is checked inside the shared branch so that it gets its own hub while still
            // using the Max character.
            if (IsCAL11() || IsQUADAVIK()) 
            {
                if (IsQUADAVIK())
                {
                    AddInfoHubCAL(INTELLIGENCE.LIN, "HUB_QUADAVIK");
                    AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
                }
                else
                {
                    AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Order_Words_Sentence_1");
                    AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
                }
            }
            else if (IsCAL12() || IsCICAL())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Order_Words_Sentence_2");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 20)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Words_J_1");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 21)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "Two_Recognize_Words");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 22)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Words_6");
            AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL11, 23)))
        {            
            // CAL12 gets the third form-words hub with cx_cal12_abril. Every other mode gets the
            // second one with cx_cal11_max.
            if (IsCAL12())
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Form_Words_Contain_3");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
            else
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Form_Words_Contain_2");
                AddExpFromBundle("cx_cal11_max", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 11)))
        {
            // The three CAL12 covers differ only in the char stored in Cover_CAL12.typeCover ('C',
            // 'V', 'H'). It is set before the shared forest cover loads.
            Cover_CAL12.typeCover = 'C'; //CON CAL 1.X
            AddExpFromBundle("forest_cover_cal12", obj, gen, new string[] { "obj/prefabs/forest_cover_cal12", "obj/prefabs/cx_cal12_abril" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 12)))
        {
            Cover_CAL12.typeCover = 'V'; //CON CAL 1.X
            AddExpFromBundle("forest_cover_cal12", obj, gen, new string[] { "obj/prefabs/forest_cover_cal12", "obj/prefabs/cx_cal12_abril" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 13)))
        {
            Cover_CAL12.typeCover = 'H'; //CON CAL 1.X
            AddExpFromBundle("forest_cover_cal12", obj, gen, new string[] { "obj/prefabs/forest_cover_cal12", "obj/prefabs/cx_cal12_abril" });
        }
        //**************************EXP CAL 1.2 *******************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 0)))
        {
            // 'c12s' in PlayerPrefs selects the script consonant hub; any other value, or no key,
            // selects cursive.
            if (PlayerPrefs.GetString("MODE_CX_SECONDARY", "") == "c12s") AddInfoHubCAL(INTELLIGENCE.LIN, "KIN_LIN_Script_Letters_Pair_Consonants_2");
            else AddInfoHubCAL(INTELLIGENCE.LIN, "KIN_LIN_Cursive_Letters_Pair_Consonants_2");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12,1)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_MAT_Count_Syllables_Filling_3");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 2)))
        {
            // Passes slugEnv airplane, addLetter false, onlySound false, withCube true and the
            // 'll' syllable group.
            AddExpFromBundle("rain", obj, gen, "airplane", false, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "ll"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 3)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Underline_Word_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 4)))
        {
            AddExpFromBundle("zebra", obj, gen, "elephant", true, false); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 5)))
        {   
            // VAL1 shows the wildebeest in the nnandu environment. Every other mode shows the
            // nnandu itself with addLetter true.
            if(IsVAL1())
            {
                AddExpFromBundle("wildebeest", obj, gen, "nnandu", true, false);
            }
            else AddExpFromBundle("nnandu", obj, gen, null, true);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 6)))
        {            
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Classify_Words_Syllables_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 7)))
        {
            // VAL1 loads the chimney, and other modes the pig in the hippopotamus environment.
            // Both carry the same 'ch' syllable group.
            if (IsVAL1()) AddExpFromBundle("chimney", obj, gen, null, true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "ch")); //VAL1
            else AddExpFromBundle("pig_cl", obj, gen, "hippopotamus", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "ch")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 8)))
        {
            AddExpFromBundle("penguin", obj, gen, "mammoth", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "güi")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 9)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Form_Words_Contain_4");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 10)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Classify_Words_Syllables_2");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 11)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Description_Word_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 12)))
        {
            AddExpFromBundle("primate", obj, gen, "elephant", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "pr")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 13)))
        {
            AddExpFromBundle("banana", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "pl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 14)))
        {
            AddExpFromBundle("witch", obj, gen, "nnandu", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "br")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 15)))
        {
            // VAL1 opens the 3D figures relation hub. Every other mode stores the Br relation hub
            // for cx_cal12_abril.
            if (IsVAL1()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_KIN_Relation_3D_Figures_1");
            else
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Words_Relation_Br_1");
                AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 16)))
        {
            AddExpFromBundle("blouse", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "bl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 17)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Completed_Words_Bl_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 18)))
        {
            AddExpFromBundle("trumpet", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "tr")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 19)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Order_Words_Sentence_2");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 20)))
        {
            Debug.Log("<cx><cal12> - " + trackableFound);
            AddExpFromBundle("athlete", obj, gen, "karate", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "tl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 21)))
        {
            // Sets the PLEIQ crayon mode, like the C cube face, before the crayon syllable bundle
            // loads.
            MagicCrayons.modeCrayons = "PLEIQ";
            AddExpFromBundle("crayon_s", obj, gen, null, true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "cr")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 22)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Complete_Word_CR_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 23)))
        {
            AddExpFromBundle("nail_clavo", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "cl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 24)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Words_CL_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 25)))
        {
            AddExpFromBundle("fruit_s", obj, gen, "magic", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "fr")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 26)))
        {
            AddExpFromBundle("flute", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "fl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 27)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Words_Fl_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 28)))
        {
            AddExpFromBundle("gramophone", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "gr")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 29)))
        {
            AddExpFromBundle("balloon", obj, gen, "airplane", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "gl")); //CAL12
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 30)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Words_GL_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 31)))
        {
            // CAL20 and CAL12 load the same dragon content with no syllable info; other modes add
            // nothing.
            if (IsCAL20())
            {
                AddExpFromBundle("dragon", obj, gen, "nnandu", true, false, true, null); //CAL20
            }
            else if (IsCAL12())
            {
                AddExpFromBundle("dragon", obj, gen, "nnandu", true, false, true, null); //CAL12
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 32)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Words_DR_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL12, 33)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Words_Rhyme_Relation_1");
            AddExpFromBundle("cx_cal12_abril", obj, gen, null, false, false, false);
        }
        //**************************** COVERS WITH CAL 2.0 ***************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 14)))
        {
            // The CAL20 covers store 'C', 'V' or 'H' in Cover_CAL20.typeCover before loading the
            // shared sports cover with cx_cal20_rex.
            Cover_CAL20.typeCover = 'C'; //CON CAL 2.0
            AddExpFromBundle("sports_cover_cal20", obj, gen, new string[] { "obj/prefabs/sports_cover_cal20", "obj/prefabs/cx_cal20_rex" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 15)))
        {
            Cover_CAL20.typeCover = 'V'; //CON CAL 2.0
            AddExpFromBundle("sports_cover_cal20", obj, gen, new string[] { "obj/prefabs/sports_cover_cal20", "obj/prefabs/cx_cal20_rex" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 16)))
        {
            Cover_CAL20.typeCover = 'H'; //CON CAL 2.0
            AddExpFromBundle("sports_cover_cal20", obj, gen, new string[] { "obj/prefabs/sports_cover_cal20", "obj/prefabs/cx_cal20_rex" });
        }
        //*********************************EXP CAL 2.0 ***************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 0)))
        {
            Debug.Log("<cx><cal20> - " + trackableFound);
            // The planet here carries the 'pl' syllable group with addLetter true and its own
            // environment lookup.
            AddExpFromBundle("planet", obj, gen, null, true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "pl"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 1)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_5");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 2)))
        {
            AddExpFromBundle("witch", obj, gen, "nnandu", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "br"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 3)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Element_Group_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 4)))
        {
            AddExpFromBundle("flute", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "fl"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 5)))
        {
            AddExpFromBundle("skull", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "cr"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 6)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Select_Element_Group_2");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 7)))
        {
            AddExpFromBundle("tiger", obj, gen, "elephant", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "gr"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 8)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Listening_Relation_Words_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 9)))
        {
            Debug.Log("<cx><cal20> - " + trackableFound);
            AddExpFromBundle("trumpet", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "tr"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 10)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Machine_Words_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 11)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_2_Space_Words_DR");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 12)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Form_Words_Contain_5");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 13)))
        {
            // FSC45 opens the coloring syllables hub. Every other mode stores the kitchen
            // diphthongs hub for cx_cal20_rex.
            if (DataController.instance.IsFSC45())
            {
                Debug.Log("<cx><fsc45> COCINA PINTAR ALIMENTOS");
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Coloring_Syllables_4"); //FSC_T1
            }
            else
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Kitchen_Words_Diphthongs_1");
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 14)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Words_Number_Syllables_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 15)))
        {
            // The pig uses the hippopotamus environment with the 'ce' syllable group.
            AddExpFromBundle("pig", obj, gen, "hippopotamus", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "ce"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 16)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_KIN_Discover_Words_Start_Letter_6");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 17)))
        {
            AddExpFromBundle("racquet", obj, gen, "xylophone", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "que"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 18)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Found_Words_Qui_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 19)))
        {
            Debug.Log("<cx><cal20> - " + trackableFound);
            AddExpFromBundle("sunflower", obj, gen, "flower", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "gi"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 20)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Complete_Word_2");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 21)))
        {
            // Unlike the other syllable markers, this one uses the array overload, so the guitar
            // paths load as listed. The overload also sets wordIdSpecialNameAudio to 'guitar' and
            // adds that name's language path.
            AddExpFromBundle("guitar_ar", obj, gen, new string[] { "obj/names/guitar", "obj/prefabs/guitar_ar", "obj/prefabs/guitar_case", "env/guitar_environment" }, null, true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "gui"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 22)))
        {
            AddExpFromBundle("penguin", obj, gen, "mammoth", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "güi"));
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 23)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Complete_Word_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 24)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Common_Proper_Nouns_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 25)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Complete_Word_3");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 26)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Use_Gender_Words_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 27)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Words_Singular_Plural_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 28)))
        {
            // The eating scene loads only the six listed prefabs, with no environment or name
            // path.
            AddExpFromBundle("eating_cal20", obj, gen, new string[] { "obj/prefabs/eating_cal20", "obj/prefabs/chair", "obj/prefabs/table", "obj/prefabs/fruit_s", "obj/prefabs/apple", "obj/prefabs/pear" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 29)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Recognize_Verbs_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 30)))
        {
            // Runs only while neither CAL20 slot flag is set. Otherwise the marker adds nothing.
            if (!cal20PronounDone && !cal20IdentifyArticle)
            {
                // Claims the pronoun slot before the scene loads. After that, the CAL20 article
                // arm of CAL11 marker 12 and the non-CAL20 arm of marker 10 are skipped.
                cal20PronounDone = true;
                // The pronoun scene loads the three CAL character prefabs listed with it.
                AddExpFromBundle("pronouns_cal20", obj, gen, new string[] { "obj/prefabs/pronouns_cal20", "obj/prefabs/cx_cal20_rex", "obj/prefabs/cx_cal12_abril", "obj/prefabs/cx_cal11_max" });
            }            
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 31)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_identify_Personal_Pronouns_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 32)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Verb_Tenses_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 33)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Words_Start_Capital_Letter_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 34)))
        {
            // VAL1 opens the 2D cognates hub. Every other mode stores the homophones hub for
            // cx_cal20_rex.
            if (IsVAL1()) AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_2D_Cognates_1"); //VAL1
            else
            {
                AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Words_Homophones_1"); //CAL2
                AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 35)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Words_Homonyms_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 36)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identifies_Synonyms_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 37)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Antonyms_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 38)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Interrog_phrases_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 39)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Diminutive_Words_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 40)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Augmentative_Words_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 41)))
        {
            //EXTRAS
            if (IsCAL20()) AddExpFromBundle("frog", obj, gen, "jaguar", false, true, false, null, true, false); //CAL2
            else if (IsVAL1()) AddExpFromBundle("frog", obj, gen, "jaguar", true, false); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 42)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Words_Rhyme_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 43)))
        {
            //EXTRAS
            AddExpFromBundle("sheep", obj, gen, "nnandu", false, true, false, null, true, false); //CAL2
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 44)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Understand_Story_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 45)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Comprises_Legends_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 46)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Understands_Fable_1");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 47)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Comprehensive_News");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 48)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Comprehensive_Recipes");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 49)))
        {
            // Marker 49 shows the not-content companion in every mode.
            AddCompanionNotContent(gen, obj, INTELLIGENCE.LIN, false, "", ACX.NOT_CONTENT_ACT.ToString());
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 52)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Identify_Article_2");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL20, 55)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Consonantal_Groups_Find_Fr_Fl");
            AddExpFromBundle("cx_cal20_rex", obj, gen, null, false, false, false);
        }
        //***************************COVERS WITH CAL 1.1 *************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 17)))
        {
            // VAL covers 17, 18 and 19 reuse the CAL cover scenes: typeCover 1 for the rainbow
            // cover, and 'C' for the forest and sports covers.
            Cover_CAL11.typeCover = 1; //VAL1
            AddExpFromBundle("rainbow_cover_cal", obj, gen, new string[] { "obj/prefabs/rainbow_cover_cal", "obj/prefabs/cx_cal11_max" });
        }
        //***************************COVERS WITH CAL 1.2 *************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 18)))
        {
            Cover_CAL12.typeCover = 'C'; //VAL1
            AddExpFromBundle("forest_cover_cal12", obj, gen, new string[] { "obj/prefabs/forest_cover_cal12", "obj/prefabs/cx_cal12_abril" });
        }
        //***************************COVERS WITH CAL 2.0 *************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 19)))
        {
            Cover_CAL20.typeCover = 'C'; //VAL1
            AddExpFromBundle("sports_cover_cal20", obj, gen, new string[] { "obj/prefabs/sports_cover_cal20", "obj/prefabs/cx_cal20_rex" });
        }
        //***************************************** CXCAL 3.0 *************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL30, 0)))
        {
            // CAL30 markers store a LIN hub and load the cx_cal30_sytaro bundle.
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Read_Texts_Fluently");
            AddExpFromBundle("cx_cal30_sytaro", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL30, 1)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Relate_Nouns_Individual_Colectives");
            AddExpFromBundle("cx_cal30_sytaro", obj, gen, null, false, false, false);
        }
        //***************************************** CXCAL 4.0 *************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL40, 0)))
        {
            // CAL40 markers store a LIN hub and load the cx_cal40_beto bundle.
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Association_Initial_Letter_Word_4");
            AddExpFromBundle("cx_cal40_beto", obj, gen, null, false, false, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CAL40, 1)))
        {
            AddInfoHubCAL(INTELLIGENCE.LIN, "LIN_VIS_Qualifying_Adjective_1");
            AddExpFromBundle("cx_cal40_beto", obj, gen, null, false, false, false);
        }
        //***************************************** VAL 1.1 *************************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 20)))
        {
            // The VAL cover loads the cover and four props as listed.
            AddExpFromBundle("cover_val", obj, gen, new string[] { "obj/prefabs/cover_val", "obj/prefabs/moon", "obj/prefabs/star", "obj/prefabs/rocket_val", "obj/prefabs/spacehelmet" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 29)))
        {
            AddExpFromBundle("rain", obj, gen, "airplane", true, false, true, new InfoTypeLetters(TYPE_LETTER_EXP.SYLLABLES, "ll"));
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 35)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_KIN_Read_Understand_Select_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 37)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Fluently_Read_Words_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 38)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Face_Parts_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 39)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Body_Parts_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 40)))
        {
            // The cloud uses its own environment lookup with addLetter true.
            AddExpFromBundle("cloud", obj, gen, null, true); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 41)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Vocabulary_Professions_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 44)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Associate_Cognates_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 45)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Apply_Cognates_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 46)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Recognize_Synonym_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 47)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Associate_Articles_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 48)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Order_Words_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 49)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Riddle_1"); //VAL1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 50)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Read_TongueTwisters_1"); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 51)))
        {
            AddExpFromBundle("rabbit", obj, gen, "nnandu", true, false); //VAL1
        }
        else if(trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 52)))
        {
            AddExpFromBundle("bee_flower_honey_val1", obj, gen, new string[] { "obj/prefabs/bee_flower_honey_val1", "obj/prefabs/flower", "obj/prefabs/bee", "obj/prefabs/honey" }); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 53)))
        {
            AddExpFromBundle("dolphin", obj, gen, null, true); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 55)))
        {
            AddExpFromBundle("ladybug", obj, gen, "nnandu", true, false); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 56)))
        {
            AddExpFromBundle("bat", obj, gen, "airplane", true, false); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 57)))
        {
            AddExpFromBundle("spider", obj, gen, null, true); //VAL1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_VAL1, 58)))
        {
            // Opens the rhyme hub only once and sets valRelation, which also stops JCS1 marker 14
            // from opening the same hub in VAL1.
            if (valRelation == false) { valRelation = true;  AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Recognize_Words_Rhyme_1"); } //4 July VAL1
        }
        //************************************ TV VIDEOS ********************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_TV, 0)))
        {
            // Set before the TV experience is built. The ExperienceTV component is added and
            // Create is called directly, without SetExp or AddCharacterExp from this class.
            PleIQTrackableEventHandler.rotate90 = true;
            obj.AddComponent<ExperienceTV>().Create(obj, gen);
        }
        //*************************** COVERS FSC56 ************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 22)))
        {
            AddExpFromBundle("cover_fsc56_t1", obj, gen, new string[] { "obj/prefabs/cover_fsc56_t1", "obj/prefabs/cover_tln2_ar", "obj/prefabs/hot_air", "obj/prefabs/rocket_val", "obj/prefabs/backpack" });
        }
        //******************************** FSC 56 *****************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 0)))
        {
            // FSC45 and FSC56 each open a stories hub and then load the vocalized reading
            // experience on the same object. In other modes this marker adds nothing.
            if(DataController.instance.IsFSC45())
            {
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Stories_FSC_2");
                AddExpFromBundle("fsc_vocalized_reading", obj, gen, null, false);
            }
            else if(DataController.instance.IsFSC56())
            {
                AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Stories_FSC_1"); //FSC_T1
                AddExpFromBundle("fsc_vocalized_reading", obj, gen, null, false); 
            }            
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 1))) 
        {
            // FSC45 has no content here and gets the not-content companion; FSC56 opens the free
            // painting hub. Other modes add nothing.
            if(DataController.instance.IsFSC45())
            {
                AddCompanionNotContent(gen, obj, INTELLIGENCE.LIN, false, "", ACX.NOT_CONTENT_ACT.ToString());
            }
            else if(DataController.instance.IsFSC56())
            {
                AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "VIS_KIN_1_Free_Painting"); //FSC_T1
            }
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 7)))
        {
            AddExpFromBundle("windsurf", obj, gen, null, true); 
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 8)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "MAT_VIS_1_Rings"); //FSC_T1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 13)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "MAT_VIS_3_Sum_Sets"); //FSC_T1
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC56, 14)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "VIS_NAT_3D_Coloring_Zeppelin"); //FSC_T1
        }
        //***************************************** COVER FSC45 ***********************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_COVERS, 21)))
        {
            AddExpFromBundle("cover_fsc45_t1", obj, gen, new string[] { "obj/prefabs/cover_fsc45_t1", "obj/prefabs/cover_tln1_ar", "obj/prefabs/island", "obj/prefabs/ball_pelota", "obj/prefabs/dog" });
        }
        //****************************************** FSC45 ****************************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC45, 2)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "LIN_VIS_Dobble_1"); //FSC_T1_2023
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC45, 3)))
        {
            // The FSC45 stories marker also opens a hub and then loads the vocalized reading
            // experience on the same object.
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Stories_FSC_3"); //FSC_T1_2023
            AddExpFromBundle("fsc_vocalized_reading", obj, gen, null, false);
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC45, 6)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Position_Objects_1"); //FSC_T1_2023
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC45, 8)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.INTER, false, "INTER_VIS_Values_Positive_Negative_1"); //FSC_T1_2023
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_FSC45, 11)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.INTRA, false, "INTRA_VIS_Emotion_Machine_1"); //FSC_T1_2023
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.PlaCalbenix, 0)))
        {
            // While an AR challenge runs and it is the modeling clay one, the three clay markers
            // show the object picked in that challenge instead of their hub.
            // ChallengeController.instance is read only when arInChallenge is true, because &&
            // short-circuits.
            if(PleIQARController.arInChallenge && ChallengeController.instance.challengePlayed == "KIN_VIS_Modeling_Clay_1") DisplayARModelingClay(obj, gen);
            else AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "APLA1");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.PlaCalbenix, 1)))
        {
            if (PleIQARController.arInChallenge && ChallengeController.instance.challengePlayed == "KIN_VIS_Modeling_Clay_1") DisplayARModelingClay(obj, gen);
            else AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "APLA2");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.PlaCalbenix, 2)))
        {
            if (PleIQARController.arInChallenge && ChallengeController.instance.challengePlayed == "KIN_VIS_Modeling_Clay_1") DisplayARModelingClay(obj, gen);
            else AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "APLA3");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.TemCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "ATEM1");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.TemCalbenix, 1)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "ATEM2");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.TemCalbenix, 2)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "ATEM3");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.ColCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "ACOL1");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.MarCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "AMAR1");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.BloCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "ABLO1");
        }
        else if(trackableFound.Equals(ReviewPA(PleIQARController.Coloring3D, 0)))
        {
            switch (Challenge_VIS_NAT_3D_Coloring_1.objectSelected)
            {
                case "flower":
                    break;
                case "planet":
                    break;
                case "rainbow":
                    break;
            }
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.CoverPets, 0)))
        {
            Debug.Log("<ar><tracking><calbenix> - Cover Divertiblock");
            // When a pet scan is pending, the canvas is instantiated, the bottom AR buttons are
            // hidden and the selected pet's slug is loaded. Because needScanPet is true,
            // AddExpFromBundle takes that prefab from the realistic folder. Otherwise the cover
            // loads with its dalmatian prop.
            if (UIGridShelfPetsSelection.needScanPet)
            {
                canvasCalbenixPetAR = Instantiate(Resources.Load("Prefabs/UI/CanvasCalbenixPetControllerAR") as GameObject);
                // GameObject.Find returns null when no active object is named CanvasUI, and
                // GetComponent on null would then throw, so the scene must contain it at this
                // point.
                GameObject.Find("CanvasUI").GetComponent<UIController>().ShowButtonsBottomInARView(false);
                AddExpFromBundle(UIGridShelfPetsSelection.currentPetSelected.petInfo.slugPet, obj, gen, null, false, false, false);
            }                
            else
            {
                AddExpFromBundle("cover_adiv1_ar", obj, gen, new string[] { "obj/prefabs/cover_adiv1_ar", "obj/realistic/dog_dalmatian" });
            }                
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 0)))
        {
            // Each pets book marker opens a VIS hub named by its type string, with no slug audio.
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "StickersDog"); //calbenix_KIN_VIS_Stickers_2            
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 1)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "StickersCat"); //calbenix_KIN_VIS_Stickers_4
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 2)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "HomeCareDog");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 3)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "HomeShower");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 4)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "FeedPetDog");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 5)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "PetTakeCareDog");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 6)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "OrderSize");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 7)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "RunnerDog");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 8)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "HomeCareCat");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 9)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "FeedPetCat");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 10)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "PetTakeCareCat");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 11)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "RunnerCat");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.DivPetsCalbenix, 12)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "HomeAdopt");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.BasPetsCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "Bastidor");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.SetPetsCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "SetColores");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.FunPetsCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "FunnyFaces");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.StiPetsCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "Stickers");
        }
        else if (trackableFound.Equals(ReviewPA(PleIQARController.PuzPetsCalbenix, 0)))
        {
            AddCompanion(gen, obj, INTELLIGENCE.VIS, false, "Puzzel");
        }
        //***************************************** PA9 DINOSAURS **************************************
        else if (trackableFound.Equals(ReviewPD(PleIQARController.DINO, 0)))
        {
            // The dinosaur markers show content only in Eldalin mode. Otherwise they add nothing.
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                AddExpFromBundle("rosario_vera_dino_velociraptor", obj, gen, new string[] { "obj/prefabs/rosario_vera_dino_velociraptor", "obj/prefabs/velociraptor", "obj/prefabs/rosario_vera" });
            }
        }
        else if (trackableFound.Equals(ReviewPD(PleIQARController.DINO, 1)))
        {
            if (DataController.instance.IsEnabledForEldalinMode())
            {
                AddExpFromBundle("rosario_vera_dino_diplodocus", obj, gen, new string[] { "obj/prefabs/rosario_vera_dino_diplodocus", "obj/prefabs/diplodocus", "obj/prefabs/rosario_vera" });
            }
        }
        //*********************************** QUADAVIK 2023 ***********************************************
        //MARKERS CARATULAS
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_QUADAVIK, 0)))
        {
            AddExpFromBundle("cover_quadavik", obj, gen, new string[] { "obj/prefabs/cover_quadavik", "obj/prefabs/cx_cal12_abril", "obj/prefabs/cx_cal30_sytaro", "obj/prefabs/moon", "obj/prefabs/star", "obj/prefabs/rocket_val", "obj/prefabs/companion_gus" });
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_QUADAVIK, 1)))
        {
            AddExpFromBundle("stand_mx_2024", obj, gen, new string[] { "obj/prefabs/stand_mx_2024", "obj/prefabs/star", "obj/prefabs/rocket_val", "obj/prefabs/companion_gus", "obj/prefabs/spacehelmet", "obj/prefabs/rocket_val", "obj/prefabs/saturn", "obj/prefabs/jupiter", "obj/prefabs/planet", "obj/prefabs/ship_nave" });
        }
        //***************************************** CI1 FIL 2023 **********************************
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 0)))
        {            
            // The CFIL markers reuse activities from other books with the same hub types and audio
            // codes.
            Debug.Log("<> marker_fil2023_1 - RECYLE");
            AddCompanion(gen, obj, INTELLIGENCE.NAT, false, "Recycle", ACX.ACEE.ToString());
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 1)))
        {
            Debug.Log("<> marker_fil2023_2 - 123");
            AddCompanion(gen, obj, INTELLIGENCE.MAT, false, "Counting", ACX.ACCH.ToString());
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 2)))
        {
            Debug.Log("<> marker_fil2023_3 - CRAYON");
            AddCompanion(gen, obj, INTELLIGENCE.KIN, false, "TracingUpLow", ACX.ATLL.ToString());
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 3)))
        {
            Debug.Log("<> marker_fil2023_4 - MICRO");
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "LIN_VIS_Fluently_Read_Words_1");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 4)))
        {
            Debug.Log("<> marker_fil2023_5 - CIRCLES");
            AddCompanion(gen, obj, INTELLIGENCE.LIN, false, "JCS3_MAS2");
        }
        else if (trackableFound.Equals(ReviewCX(PleIQARController.CX_CFIL, 5)))
        {
            Debug.Log("<> marker_fil2023_6 - LION");
            //EXTRAS           
            AddExpFromBundle("lion", obj, gen, "elephant", true, false, false); //TLN1
            // Adds the ecosystem challenge button half a unit below the generation's origin, in
            // every mode.
            gen.AddButtonChallenge(gen.gameObject, new Vector3(0f, -0.5f, 0f), "NAT_VIS_1_Ecosystem");
        }

        // Returns the same generation it received, now holding whatever the matched branch added.
        return gen;
    }

    /// <summary>
    /// Looks up the marker name stored in the cube for face c. If the cube or its list is null or
    /// empty it returns an empty string without indexing, so an unloaded set does not throw here
    /// and its branch does not match a non-empty trackableFound.
    /// </summary>
    public static string ReviewPQ(WelveLorCube p, char c)
    {
        if (p != null && p.trackables != null && p.trackables.Count > 0)
        {
            return p.trackables[c];
        }
        return "";
    }
    /// <summary>
    /// Same guard as ReviewPQ, but indexes by position and returns the entry's GetName() result.
    /// </summary>
    public static string ReviewCX(WelveLorBookCX p, int c)
    {
        if (p != null && p.trackables != null && p.trackables.Count > 0)
        {
            return p.trackables[c].GetName();
        }
        return "";
    }
    /// <summary>
    /// Same guard; the Afla set stores names directly, so the entry is returned as is.
    /// </summary>
    public static string ReviewAF(WelveLorAfla p, int c)
    {
        if (p != null && p.trackables != null && p.trackables.Count > 0)
        {
            return p.trackables[c];
        }
        return "";
    }
    /// <summary>
    /// Same guard as ReviewCX, for the calbenix sets, returning the entry's GetName().
    /// </summary>
    public static string ReviewPA(WelveLorCalbenix p, int i)
    {
        if (p != null && p.trackables != null && p.trackables.Count > 0)
        {
            return p.trackables[i].GetName();
        }
        return "";
    }
    /// <summary>
    /// Same guard for the dinosaur set, whose entries are returned directly.
    /// </summary>
    public static string ReviewPD(WelveLorDino p, int i)
    {
        if (p != null && p.trackables != null && p.trackables.Count > 0)
        {
            return p.trackables[i];
        }
        return "";
    }

    /// <summary>
    /// Core loader. It copies the given paths and adds special name-audio paths for a few slugs. It
    /// then calls gen.SetExp(obj), adds a new VisualLoaderExperience, hands it the paths, prepares
    /// it and registers its character. dependencies must not be null, because it is enumerated; the
    /// string-env overload always passes a built array. Here slugEnv adds no path and is only
    /// forwarded.
    /// </summary>
    public static VisualLoaderExperience AddExpFromBundle(string slug, GameObject obj, WelveLorGeneration gen, string[] dependencies, string slugEnv = null, bool addLetter = false, bool onlySound = false, bool withCube = true, InfoTypeLetters itl = null, bool addWord = true) {
        slugObjectTracking = slug;
        List<string> depdencies = new List<string>();
        foreach (string dep in dependencies) depdencies.Add(dep);                

        // The static id is a side effect later calls read. After a guitar scan it holds 'guitar',
        // so a later octopus scan finds it non-empty and switches it to 'one_octopus'.
        if(slug == "guitar_ar")
        {
            Letter.wordIdSpecialNameAudio = "guitar";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        // In the MX mode checked by IsMXCX, the lizard's name audio becomes the chameleon, and
        // that name's path is added.
        if(slug == "lizard_ar" && DataController.instance.IsMXCX())
        {
            Letter.wordIdSpecialNameAudio = "chameleon";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        // Runs only when the shared name-audio id already holds some other value. The id is then
        // replaced with 'one_octopus' and that name path is added.
        if(slug == "octopus" && Letter.wordIdSpecialNameAudio != "") 
        {
            Debug.Log("<ar> AddExpFromBundle() - ENTER A: " + Letter.wordIdSpecialNameAudio);
            Letter.wordIdSpecialNameAudio = "one_octopus";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }
                
        // For the whale, the current id is added as a name path but left unchanged, so the path
        // depends on whichever slug last set it.
        if(slug == "whale" && !String.IsNullOrEmpty(Letter.wordIdSpecialNameAudio))
        {        
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        // Order matters: the paths are assigned to the component before PrepareExperience, and
        // GetCharacter is called only after preparation.
        gen.SetExp(obj);
        // Each call adds another VisualLoaderExperience to obj. The FSC stories branches, for
        // example, put a companion and an experience on the same object.
        VisualLoaderExperience v = obj.AddComponent<VisualLoaderExperience>();
        v.dependencies = depdencies.ToArray();
        v.PrepareExperience(slug, slugEnv, obj, gen, addLetter, onlySound, withCube, itl, addWord);
        // Registers the character with false as the second argument, whereas the companion helpers
        // pass their caller's withCube.
        gen.AddCharacterExp(v.GetCharacter(), false);
        // DisplayNumber uses the returned component to attach its Number after preparation.
        return v;
    }

    /// <summary>
    /// Builds the dependency list from the slug, then delegates to the array overload with the
    /// resolved slugEnv. Example, with lang EN, slug 'bamboo', slugEnv 'hippopotamus', addEnv true
    /// and no pet scan: 'obj/prefabs/bamboo', 'env/hippopotamus_environment', then 'obj/names/EN/'
    /// plus NameWithoutAR('bamboo').
    /// </summary>
    public static VisualLoaderExperience AddExpFromBundle(string slug, GameObject obj, WelveLorGeneration gen, string slugEnv = null, bool addLetter = false, bool onlySound = false, bool withCube = true, InfoTypeLetters itl = null, bool addEnv = true, bool addWord = true) {
        Debug.Log("<ar> AddExpFromBundle() - " + slug + " " + Letter.wordIdSpecialNameAudio); 
        slugObjectTracking = slug;

        List<string> depdencies = new List<string>();

        //Prefab
        if (UIGridShelfPetsSelection.needScanPet)
        {
            // During a pet scan the prefab comes from 'obj/realistic/' instead of 'obj/prefabs/'.
            // The environment and name paths are built the same way either way.
            Debug.Log("<tracking><calbenix> - Need scan pet ]" + slug + "[");
            depdencies.Add("obj/realistic/" + slug);
        }
        else
        {
            depdencies.Add("obj/prefabs/" + slug);
        }
        
                      
        //Environment, dependency
        var nameWithoutAR = AsyncExperienceLoader.NameWithoutAR(slug);

        // With addEnv false, no environment path is added and slugEnv is forwarded as given.
        // Otherwise an explicit slugEnv wins, then the environment map entry for nameWithoutAR,
        // then '<nameWithoutAR>_environment'; a value taken from the map is also what gets
        // forwarded.
        if(addEnv)
        {
            if (slugEnv == null && WelveLorInfo.environmentMap.ContainsKey(nameWithoutAR)) slugEnv = WelveLorInfo.environmentMap[nameWithoutAR];
            if (slugEnv == null) depdencies.Add("env/" + nameWithoutAR + "_environment");
            else depdencies.Add("env/" + slugEnv + "_environment");
        }        

        //Name, dependency
        depdencies.Add("obj/names/" + DataController.lang + "/" + nameWithoutAR);

        // The array overload called at the end checks these same slugs again on the list built
        // here.
        if(slug == "guitar_ar")
        {
            Letter.wordIdSpecialNameAudio = "guitar";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        if(slug == "lizard_ar" && DataController.instance.IsMXCX())
        {
            Letter.wordIdSpecialNameAudio = "chameleon";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        if(slug == "octopus" && Letter.wordIdSpecialNameAudio != "") 
        {
            Debug.Log("<ar> AddExpFromBundle() - ENTER B: " + Letter.wordIdSpecialNameAudio);
            Letter.wordIdSpecialNameAudio = "one_octopus";
            depdencies.Add("obj/names/" + DataController.lang + "/" + Letter.wordIdSpecialNameAudio);
        }

        // The built list becomes the dependencies argument of the array overload.
        return AddExpFromBundle(slug, obj, gen, depdencies.ToArray(), slugEnv, addLetter, onlySound, withCube, itl, addWord);
    }

    /// <summary>
    /// Prepares a named blackboard through PrepareOther, with no dependency list. Unlike
    /// AddExpFromBundle, the character is registered before the component is prepared.
    /// </summary>
    private static void AddBlackboard(string slug, GameObject obj, WelveLorGeneration gen)
    {
        gen.SetExp(obj);
        VisualLoaderExperience v = obj.AddComponent<VisualLoaderExperience>();
        gen.AddCharacterExp(v.GetCharacter(), false);
        v.PrepareOther(slug, obj, gen);
    }

    /// <summary>
    /// Same sequence as AddBlackboard, used for the medial consonant slug on JCS3 marker 17.
    /// </summary>
    private static void AddExpKite(string slug, GameObject obj, WelveLorGeneration gen)
    {
        gen.SetExp(obj);
        VisualLoaderExperience v = obj.AddComponent<VisualLoaderExperience>();
        gen.AddCharacterExp(v.GetCharacter(), false);
        v.PrepareOther(slug, obj, gen);
    }

    /// <summary>
    /// Shows a companion activity hub on the marker. type selects the activity inside the hub.
    /// slugAudioCompanion, when non-empty, makes the hub play that audio instead of the generic
    /// intelligence audio. Exactly one audio path ends up enabled: calbenix audio, CX audio or
    /// intelligence audio.
    /// </summary>
    public static void AddCompanion(WelveLorGeneration gen, GameObject obj, INTELLIGENCE inte, bool withCube = true, string type = "", string slugAudioCompanion = "", bool addOutline = false)
    {
        //--------------------ADDITIONS--------------------------
        if (DataController.instance.IsEnabledForEldalinMode()) 
        {
            // In Eldalin mode the BN3, LNN1, LNN2, TLN1 and TLN2 books do not show the companion
            // at all. The requested hub is stored for the Rosario Vera scene, that scene is loaded
            // instead, and the method returns before any Companion_Cube is added.
            if(IsBN3() || IsLNN1() || IsLNN2() || IsTLN1() || IsTLN2()) 
            {
                AddInfoHubEldalin(inte, type);
                // Loaded with addLetter, onlySound and withCube all false, after the requested hub
                // has been stored.
                AddExpFromBundle("rosario_vera", obj, gen, null, false, false, false);
                return;  
            }

            // Cleared first so that only the audio arm chosen below can turn intelligence audio
            // back on.
            playIntelligenceHubAudio = false;

            // The generation's GameObject is saved as companionHubInterIntra for the Cube7 'C'
            // marker and for any marker name containing 'ja_marker_girls_book'.
            if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, 'C')) || trackableFound.Contains("ja_marker_girls_book")) UIController.companionHubInterIntra = gen.transform.gameObject;
            // The Companion_Cube is added before the audio flags are settled, but
            // GetCompanionPreprocessed reads cxPlayAudioHub only at the final call, after they are
            // set.
            var companion = obj.AddComponent<Companion_Cube>();
            gen.SetObjectExperience(obj);            
            
            // Calbenix mode always uses its own hub audio, even when a slug audio was passed.
            if(DataController.instance.IsCalbenixMode())
            {
                // Neither calbenix arm writes cxPlayAudioHub, so the value handed to
                // GetCompanionPreprocessed is whatever the last call that set it left.
                calbenixHubNeedAudio = true;
                playIntelligenceHubAudio = false;
            }
            else if(!String.IsNullOrEmpty(slugAudioCompanion))
            {
                cxPlayAudioHub = true;
                cxSlugAudioHub = slugAudioCompanion;         
                playIntelligenceHubAudio = false;
            }
            else
            {
                cxPlayAudioHub = false;
                playIntelligenceHubAudio = true;
            }

            Debug.Log("<hub><experience> - AddCompanion() - " + obj.name + " " + inte + " " + type + " " + addOutline);
            // Builds the companion from the preprocessed template on PleIQARController.instance
            // for this intelligence and type, then registers it with the caller's withCube.
            gen.AddCharacterExp(companion.GetCompanionPreprocessed(PleIQARController.instance.companionPreprocessed, inte, type, addOutline, cxPlayAudioHub), withCube);
            return;
        }


        //ORIGINAL AR CYCLES
        playIntelligenceHubAudio = false;

        // Same hub-reference capture as in the Eldalin branch above.
        if (trackableFound.Equals(ReviewPQ(PleIQARController.Cube7, 'C')) || trackableFound.Contains("ja_marker_girls_book")) UIController.companionHubInterIntra = gen.transform.gameObject;
        var c = obj.AddComponent<Companion_Cube>();
        gen.SetObjectExperience(obj);

        if (DataController.instance.IsCalbenixMode())
        {
            calbenixHubNeedAudio = true;
            playIntelligenceHubAudio = false;
        }
        else if (!String.IsNullOrEmpty(slugAudioCompanion))
        {
            cxPlayAudioHub = true;
            cxSlugAudioHub = slugAudioCompanion;
            playIntelligenceHubAudio = false;
        }
        else
        {
            cxPlayAudioHub = false;
            playIntelligenceHubAudio = true;

            // For FSC45 and FSC56, the two vocalized reading markers keep intelligence audio off
            // even with no slug audio. The Eldalin arm above has no such rule.
            if(DataController.instance.IsFSC45() || DataController.instance.IsFSC56()) //Trakcbales FSC
            {
                if(trackableFound == "marker_fsc56_vocalized_reading" || trackableFound == "marker_fsc45_vocalized_reading")
                {
                    playIntelligenceHubAudio = false;
                }
            }
        }

        Debug.Log("<hub><experience> - AddCompanion() - " + obj.name + " " + inte + " " + type + " " + addOutline);
        gen.AddCharacterExp(c.GetCompanionPreprocessed(PleIQARController.instance.companionPreprocessed, inte, type, addOutline, cxPlayAudioHub), withCube);
    }

    /// <summary>
    /// Variant used when a marker has no content in the current mode. It always adds a
    /// Companion_Cube and skips the calbenix check and the FSC audio rule that AddCompanion applies.
    /// </summary>
    public static void AddCompanionNotContent(WelveLorGeneration gen, GameObject obj, INTELLIGENCE inte, bool withCube = true, string type = "", string slugAudioCompanion = "", bool addOutline = false)
    {
        Debug.Log("<hub><experience> - AddCompanionNotContent() " + obj.name);
        //--------------------ADDITIONS--------------------------
        playIntelligenceHubAudio = false;

        var c = obj.AddComponent<Companion_Cube>();
        gen.SetObjectExperience(obj);

        // Every caller here passes the NOT_CONTENT_ACT code. In practice this takes the CX audio
        // arm, and cxSlugAudioHub becomes 'NOT_CONTENT_ACT'.
        if (!String.IsNullOrEmpty(slugAudioCompanion))
        {
            cxPlayAudioHub = true;
            cxSlugAudioHub = slugAudioCompanion;
            playIntelligenceHubAudio = false;
        }
        else
        {
            cxPlayAudioHub = false;
            playIntelligenceHubAudio = true;
        }

        Debug.Log("<hub> - AddCompanionNotContent() - " + cxPlayAudioHub + " " + cxSlugAudioHub);
        gen.AddCharacterExp(c.GetCompanionPreprocessed(PleIQARController.instance.companionPreprocessed, inte, type, addOutline, cxPlayAudioHub), withCube);
    }

    /// <summary>
    /// Stores the requested hub for the Rosario Vera scene and marks it as coming from a hub, not a
    /// dinosaur marker. AddCompanion calls it just before loading rosario_vera.
    /// </summary>
    public static void AddInfoHubEldalin(INTELLIGENCE inte, string type = "")
    {
        Debug.Log("<hub><experience> - AddInfoHubEldalin()");

        Rosario_Vera.fromHub = true;
        Rosario_Vera.fromDino = false;

        hubIntelligence = inte;
        hubType = type;
    }

    /// <summary>
    /// Sets fromHub on all five CAL character hub classes, whichever character is loaded next. It
    /// also turns on CX hub audio and stores the intelligence and activity type. Callers follow it
    /// with the bundle of a CAL character.
    /// </summary>
    public static void AddInfoHubCAL(INTELLIGENCE inte, string type = "")
    {
        Debug.Log("<hub><experience> - AddInfoHubCAL()");

        Max_Hub.fromHub = true;
        Rex_Hub.fromHub = true;
        Abril_Hub.fromHub = true;
        Sytaro_Hub.fromHub = true;
        Beto_Hub.fromHub = true;

        cxPlayAudioHub = true;

        hubIntelligence = inte;
        hubType = type;
    }

    /// <summary>
    /// True when at least one cube connection is active; an empty list gives false.
    /// </summary>
    public static bool ExistRelationships()
    {        
        if (connectionsActived.Count < 1) return false;       
        return true;
    }

    /// <summary>
    /// List.Remove drops only the first matching entry, so a name added twice needs two calls. A
    /// name not in the list is ignored.
    /// </summary>
    public static void EliminateTrackableInList(string nameTrackable)
    {
        if (trackableInTracking.Contains(nameTrackable))
        {
            trackableInTracking.Remove(nameTrackable);            
        }
    }

    /// <summary>
    /// Takes the last character of the marker name as the cube letter and compares it, lowercased,
    /// with both ends of every connection. Example: 'cube_b' gives 'b', so a connection from 'A' to
    /// 'B' is removed. The name must be non-empty, since an empty string makes the index -1.
    /// </summary>
    public static void EliminateConnections(string nameTrackable)
    {
        string letterCompare = nameTrackable[nameTrackable.Length - 1].ToString().ToLower();
        // Walks from the end so that RemoveAt does not shift entries that have not been visited
        // yet.
        for (int i = connectionsActived.Count-1; i >= 0; i--)
        {
            CubeConnection con = connectionsActived[i];
            string cLA = con.letterA.ToString().ToLower();
            string cLB = con.letterB.ToString().ToLower();
            if (cLA.Equals(letterCompare) || cLB.Equals(letterCompare))
            {                
                connectionsActived.RemoveAt(i);                
                // Each matching connection destroys its scene object and triggers a relationship
                // reset, so removing two connections resets twice.
                Destroy(con.connectionInScene);

                RalraRa.Relationship.NewResetRelatioship();                
            }
        }
    }

    /// <summary>
    /// Removes one occurrence of the slug; a slug not in the list is ignored.
    /// </summary>
    public static void EliminateSlugObjectInList(string slugExp)
    {
        if (slugsObjectsInTracking.Contains(slugExp))
        {
            slugsObjectsInTracking.Remove(slugExp);
        }
    }

    /// <summary>
    /// Starts the energy experience on the current marker with a new WelveLorGeneration at
    /// iteration 1, marked as generated, doing by hand what LaunchExperience does to its gen. The
    /// new component is also stored in PleIQTrackableEventHandler.generation.
    /// </summary>
    public static void PutEnergyExperience()
    {
        PleIQTrackableEventHandler.generation = currentTrackableBehaviour.gameObject.AddComponent<WelveLorGeneration>();
        PleIQTrackableEventHandler.generation.iteration = 1;
        PleIQTrackableEventHandler.generation.generated = true;
        LaunchEnergyExperience(currentTrackableBehaviour.gameObject, PleIQTrackableEventHandler.generation);
    }

    public static void LaunchEnergyExperience(GameObject obj, WelveLorGeneration gen)
    {
        // Passes nine prefabs and their nine localized names (18 paths) through the array
        // overload, so no environment path is added.
        AddExpFromBundle("energy_sources", obj, gen, new string[] { "obj/prefabs/energy_sources", "obj/prefabs/power_dam", "obj/prefabs/power_nuclear", "obj/prefabs/power_gas", "obj/prefabs/power_petrol", "obj/prefabs/power_tilda", "obj/prefabs/power_coal", "obj/prefabs/power_solar", "obj/prefabs/power_wind", "obj/names/" + DataController.lang + "/energy_sources", "obj/names/" + DataController.lang + "/power_dam", "obj/names/" + DataController.lang + "/power_nuclear", "obj/names/" + DataController.lang + "/power_gas", "obj/names/" + DataController.lang + "/power_petrol", "obj/names/" + DataController.lang + "/power_tilda", "obj/names/" + DataController.lang + "/power_coal", "obj/names/" + DataController.lang + "/power_solar", "obj/names/" + DataController.lang + "/power_wind" });
    }

    /// <summary>
    /// Same fresh-generation setup as PutEnergyExperience, then shows numberInHub as a number
    /// scene. numberInHub must already hold the value written by the number branch that opened the
    /// hub.
    /// </summary>
    public static void PutNumberExperience()
    {
        PleIQTrackableEventHandler.generation = currentTrackableBehaviour.gameObject.AddComponent<WelveLorGeneration>();
        PleIQTrackableEventHandler.generation.iteration = 1;
        PleIQTrackableEventHandler.generation.generated = true;
        Debug.Log("<experience> - PutNumberExperience() " + PleIQTrackableEventHandler.generation.iteration);
        DisplayNumber(numberInHub, PleIQTrackableEventHandler.generation, currentTrackableBehaviour.gameObject);
    }
    //new
    public static void PutHubNumberDouble()
    {
        // Reopens the two-number hub on the generation and object saved by the last
        // LaunchExperience. It passes no slug audio, unlike the marker branches, which pass ACTN.
        AddCompanion(generation, currentObj, INTELLIGENCE.MAT, false, HND);
    }

    /// <summary>
    /// Builds the number scene. It picks a set of objects for n and turns each into three paths:
    /// prefab, name, and name with '_s'. It then adds the Number component for n and loads
    /// everything as the 'number' experience with addLetter true. Values outside 0 to 20 get the
    /// last object set and no component, so number stays null.
    /// </summary>
    public static void DisplayNumber(int n, WelveLorGeneration gen, GameObject obj, bool firstLetter = true)
    {
        Debug.Log("<experience> - DisplayNumber() " + n);
        // Cleared on every number display.
        needBackButtonHub = false;
        string[] obs;
        Number number = null;
        // Example: n = 2 picks five objects and gives 15 paths; n = 12 picks the six-object set
        // and gives 18; n = 0 picks none, so the experience loads with an empty list.
        if (n == 0)
        {
            obs = new string[] { };
        }
        else if (n == 1)
        {
            obs = new string[] { "elephant", "home", "flower", "guitar_ar", "dolphin", "turtle_ar", "yeti"};
        }
        else if (n == 2 || n == 3)
        {
            obs = new string[] { "elephant", "home", "flower", "guitar_ar", "dolphin" };
        }
        else if (n == 4 || n == 5 || n == 6)
        {
            obs = new string[] { "airplane", "jaguar", "ball_basketball", "ball_football", "ball_american", "flower", "guitar_ar", "dolphin" };
        }
        else if (n == 7 || n == 8 || n == 9)
        {
            obs = new string[] { "jaguar", "airplane", "dolphin", "ball_basketball", "ball_football", "ball_american", "flower" };
        }
        else
        {
            obs = new string[] { "jaguar", "airplane", "dolphin", "ball_basketball", "ball_football", "ball_american" };
        }
                
        List<string> names = new List<string>();
        foreach (string s in obs) {
            names.Add("obj/prefabs/" + s);

            // Every ball_ prefab uses the plain 'ball' name. ball_basketball therefore yields
            // 'obj/names/<lang>/ball' and 'obj/names/<lang>/ball_s'; other objects use
            // NameWithoutAR.
            string nameWithoutAR = (s.StartsWith("ball_")) ? "ball" : AsyncExperienceLoader.NameWithoutAR(s);
            names.Add("obj/names/"+DataController.lang+"/" + nameWithoutAR);
            names.Add("obj/names/" + DataController.lang + "/"+ nameWithoutAR + "_s");
        }

        // Each value from 0 to 20 gets its own Number subclass, added to obj before the experience
        // so the loader can be given it afterwards.
        switch (n) {
            case 0: number = obj.AddComponent<Number_0>(); break;
            case 1: number = obj.AddComponent<Number_1>(); break;
            case 2: number = obj.AddComponent<Number_2>(); break;
            case 3: number = obj.AddComponent<Number_3>(); break;
            case 4: number = obj.AddComponent<Number_4>(); break;
            case 5: number = obj.AddComponent<Number_5>(); break;
            case 6: number = obj.AddComponent<Number_6>(); break;
            case 7: number = obj.AddComponent<Number_7>(); break;
            case 8: number = obj.AddComponent<Number_8>(); break;
            case 9: number = obj.AddComponent<Number_9>(); break;
            case 10: number = obj.AddComponent<Number_10>(); break;
            case 11: number = obj.AddComponent<Number_11>(); break;
            case 12: number = obj.AddComponent<Number_12>(); break;
            case 13: number = obj.AddComponent<Number_13>(); break;
            case 14: number = obj.AddComponent<Number_14>(); break;
            case 15: number = obj.AddComponent<Number_15>(); break;
            case 16: number = obj.AddComponent<Number_16>(); break;
            case 17: number = obj.AddComponent<Number_17>(); break;
            case 18: number = obj.AddComponent<Number_18>(); break;
            case 19: number = obj.AddComponent<Number_19>(); break;
            case 20: number = obj.AddComponent<Number_20>(); break;
        }

        // The array overload adds no path for 'number' itself, so only the built names load.
        // number and number_n are assigned after PrepareExperience has already run inside this
        // call.
        var v = AddExpFromBundle("number", obj, gen, names.ToArray(), null, true);
        v.number = number;
        v.number_n = n;
    }

    /// <summary>
    /// Each book check of this shape is true only outside normal mode, with cxMode equal to that
    /// book.
    /// </summary>
    private static bool IsLNN1() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.LNN1)
        {
            return true;
        }
        return false;
    }
    private static bool IsLNN2() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.LNN2)
        {
            return true;
        }
        return false;
    }

    public static bool IsLNN3() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.LNN3)
        {
            return true;
        }
        return false;
    }

    private static bool IsBN3() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.BN3)
        {
            return true;
        }
        return false;
    }

    public static bool IsTLN1() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.TLN1)
        {
            return true;
        }
        return false;
    }
    public static bool IsTLN2() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.TLN2)
        {
            return true;
        }
        return false;
    }

    public static bool IsTLN3()
    {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.TLN3)
        {
            return true;
        }
        return false;
    }

    public static bool IsJCS1() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.JCS1)
        {
            return true;
        }
        return false;
    }
    public static bool IsJCS2() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.JCS2)
        {
            return true;
        }
        return false;
    }
    public static bool IsJCS3() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.JCS3)
        {
            return true;
        }
        return false;
    }

    public static bool IsCIJCS() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.CIJCS)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this reads as (not normal mode and CAL11) or CAL11S.
    /// CAL11S therefore matches even in normal mode. IsCAL12 and IsCAL20 below have the same shape.
    /// </summary>
    public static bool IsCAL11() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.CAL11 || DataController.cxMode == CXMODE.CAL11S)
        {
            return true;
        }
        return false;
    }

    public static bool IsCAL12() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.CAL12 || DataController.cxMode == CXMODE.CAL12S)
        {
            return true;
        }
        return false;
    }

    public static bool IsCAL20() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.CAL20 || DataController.cxMode == CXMODE.CAL20S)
        {
            return true;
        }
        return false;
    }

    public static bool IsVAL1() {
        if (!DataController.instance.IsNormalMode() && DataController.cxMode == CXMODE.VAL1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// IsCICAL, IsQUADAVIK, IsCIMX and IsCICO check cxMode alone, with no normal-mode guard.
    /// </summary>
    public static bool IsCICAL() {
        if (DataController.cxMode == CXMODE.CICAL)
        {
            return true;
        }
        return false;
    }

    public static bool IsQUADAVIK() {
        if (DataController.cxMode == CXMODE.QUADAVIK)
        {
            return true;
        }
        return false;
    }

    public static bool IsCIMX() {
        if (DataController.cxMode == CXMODE.CIMX)
        {
            return true;
        }
        return false;
    }

    public static bool IsCICO() {
        if (DataController.cxMode == CXMODE.CICO)
        {
            return true;
        }
        return false;
    }

    //ALF CODE
    public static string GetExperience(string character, TYPE_EXP typeExperience = TYPE_EXP.LETTER, WORD_FROM wordFrom = WORD_FROM.TEXT_CHARACTERS) {
        // Only the LETTER type picks anything; any other type returns an empty string.
        string chosenExp = "";

        if(typeExperience.Equals(TYPE_EXP.LETTER)) {
            // expEnabled receives the map's own list, so changes made to that list later show
            // through this field.
            expEnabled = GetExperiencesEnabledForLetter(character);

            Debug.Log("<experience> = SetExperience() " + expEnabled.Count);

            // With a single enabled experience, it is returned every time and lastWordId is left
            // as it was.
            if (expEnabled.Count == 1) {
                chosenExp = expEnabled[0];
                Debug.Log("<experience> - SetExperience() - Case only 1 " + chosenExp);
            } else if (expEnabled.Count > 1) {

                // Draws until the pick differs from lastWordId. Example: with the list [x, y] and
                // lastWordId x, it keeps drawing until y comes up, so two multi-option picks in a
                // row differ.
                do {
                    chosenExp = expEnabled[WelveLorInfo.instance.GetRandomNumber(0, expEnabled.Count)];
                } while (chosenExp == lastWordId);

                lastWordId = chosenExp;

                Debug.Log("<experience> - SetExperience() - Case more that 1 " + chosenExp);
            } else {
                // With no enabled experience, an empty slug is returned and an error is logged.
                chosenExp = "";
                Debug.LogError("<experience> - SetExperience() - Not enable for letter in current language");
            }
        }
        return chosenExp;
    }

    /// <summary>
    /// Looks up the enabled experiences for the letter in WelveLorInfo.expByLetter. The result is the
    /// map's own list, not a copy.
    /// </summary>
    public static List<string> GetExperiencesEnabledForLetter(string cha) {
        // Language and locale appear only in the log line; the lookup uses the letter alone.
        Debug.Log("<experience> - GetExperiencesEnabledForLetter() " + cha + " " + DataController.lang + " " + DataController.instance.parent.locale);
        return WelveLorInfo.expByLetter[cha];
    }


    /// <summary>
    /// Maps the object chosen in the modeling clay challenge to the bundle with the same slug, with
    /// addLetter, onlySound and withCube all false. The shark also passes addEnv false, so no
    /// environment path is added for it. Any other value adds nothing.
    /// </summary>
    public static void DisplayARModelingClay(GameObject obj, WelveLorGeneration gen)
    {
        string s = Challenge_KIN_VIS_Modeling_Clay_1.objectSelected;
        Debug.Log("<ar><tracking><challenge> - DisplayARModelingClay() " + s);

        switch (s)
        {
            case "bee":
                AddExpFromBundle("bee", obj, gen, null, false, false, false); break;
            case "spider":
                AddExpFromBundle("spider", obj, gen, null, false, false, false); break;
            case "ladybug":
                AddExpFromBundle("ladybug", obj, gen, null, false, false, false); break;
            case "shark":
                AddExpFromBundle("shark", obj, gen, null, false, false, false, null, false); break;
            case "cat":
                AddExpFromBundle("cat", obj, gen, null, false, false, false); break;
            case "sheep":
                AddExpFromBundle("sheep", obj, gen, null, false, false, false); break;
            case "dinosaur":
                AddExpFromBundle("dinosaur", obj, gen, null, false, false, false); break;
            case "rocket":
                AddExpFromBundle("rocket", obj, gen, null, false, false, false); break;
            case "airplane":
                AddExpFromBundle("airplane", obj, gen, null, false, false, false); break;
            case "ice_cream":
                AddExpFromBundle("ice_cream", obj, gen, null, false, false, false); break;
            case "donut":
                AddExpFromBundle("donut", obj, gen, null, false, false, false); break;
            case "rabbit":
                AddExpFromBundle("rabbit", obj, gen, null, false, false, false); break;
            case "cupcake":
                AddExpFromBundle("cupcake", obj, gen, null, false, false, false); break;
            case "unicorn":
                AddExpFromBundle("unicorn", obj, gen, null, false, false, false); break;
            case "caterpillar":
                AddExpFromBundle("caterpillar", obj, gen, null, false, false, false); break;
            case "submarine":
                AddExpFromBundle("submarine", obj, gen, null, false, false, false); break;
            case "alien":
                AddExpFromBundle("alien", obj, gen, null, false, false, false); break;
            case "spaceship":
                AddExpFromBundle("spaceship", obj, gen, null, false, false, false); break;
        }
    }
}
