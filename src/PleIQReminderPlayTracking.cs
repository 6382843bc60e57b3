using UnityEngine;

/// <summary>
/// Idle reminder used outside challenges. It shows a visual prompt while nothing is tracked and
/// repeats a voice line every TIME_LAPSE seconds.
/// </summary>
public class PleIQReminderPlayTracking : MonoBehaviour
{
    /* Tiempo en el cual el companion aparecera de nuevo*/
    public static float TIME_LAPSE = 50.0f;

    /// <summary>
    /// Static, so all instances share one countdown.
    /// </summary>
    private static float timeLeft;
    private static bool stopTimer = false;

    /* Sonido que reproducira el companion */
    private AudioSource sound;
    public AudioSource soundReady;

    //GameObject de recordatorio visual que aparece en pantalla (nodo uiCompanion).
    public GameObject visualReminder;

    public UIVisualReminder scriptVisualReminder;      

    //Mascara de UI para recordatorio visual, definida en el nodo uiCompanion, se necesita para establecer ciertas animaciones.
    public GameObject maskVisualReminder;

    //Animador usado para UI de companion definida en el nodo uiCompanion 
    private Animator anim;

    /* Sonidos disponibles para el companion genéricos*/
    private string[] nameSoundsGeneric = new string[]
    {
      "Hello_Are_You_There",
      "Hello_Are_You_There_Lets_Explore",
      "Hello_Are_You_There_Lets_Learn",
      "Hello_Are_You_There_Lets_Play",
      "Hey_Do_You_Want_Play_With_Me"
    };

    /* Sonidos disponibles para el companion cuando el tracking siga abierto*/
    private string[] nameSoundsTracking = new string[]
    {
      "Find_A_Cube_With_Camera",
      "Hi_Are_You_There_Look_Blocks_Using_Camera"
    };


    private static int nG = 0;
    private static int nT = 0;
    private enum typeSound { Generic, Tracking};
    private string typeSoundSelect;
    public static bool donePlayReminder;
    public static bool needStopReminder;
    public static bool beginPlayReminder;
    public static bool observingUI;
    private string st;
    private AudioClip clipReminder;

    void Start () {

        DisorderSounds();
        typeSoundSelect = typeSound.Generic.ToString();

    }
	
	void Update () {

        if (!WelveLorInfo.hubMode)
        {
            // The visual prompt is shown again whenever tracking is lost, even if a sound is not
            // due.
            if (visualReminder != null && !visualReminder.activeInHierarchy && (!PleIQTrackableEventHandler.isTracking)) {

                this.ShowVisualReminder();
            }

            // Set by ResetReminderByObservingUI, so the reminder restarts once, on the next frame
            // after the UI is closed.
            if (beginPlayReminder)
            {

                donePlayReminder = true;
                beginPlayReminder = false;
                observingUI = false;
                ResetCounterReminderPlay();
                ShowVisualReminder();
            }

            if (!donePlayReminder)
            {
                // Reinicia el contador de tiempo del recordatorio, si hace click a la pantalla y detiene el sonido.
                if (Input.GetMouseButtonUp(0))
                {
                    // The source is fetched again on each release, so touch can stop a reminder
                    // that is playing.
                    sound = GetComponent<AudioSource>();

                    if(sound != null && sound.isPlaying)
                    {
                      sound.Stop();
                    }                    

                    //To reset reminder.
                    ResetCounterReminderPlay();

                }

                if (needStopReminder) {

                    this.StopReminder();
                }

                // Tracking keeps putting the countdown back to full and asks for a stop, so
                // reminders only come while nothing is tracked.
                if (!stopTimer)
                {
                    timeLeft -= Time.deltaTime;

                    if (timeLeft <= 0)
                    {
                        this.ShowVisualReminder();
                        this.PlaySoundReminder();

                        // Reseteo el tiempo del recordatorio en 50 seg.
                        timeLeft = TIME_LAPSE;
                    }

                    // Resetea el tiempo del contador del recordatorio cuando se hace tracking.
                    if (PleIQTrackableEventHandler.isTracking)
                    {
                      
                        timeLeft = TIME_LAPSE;
                        needStopReminder = true;
                    }
                }
            }
            else {

                // Once a reminder is done, the timer stays halted until SetStop runs again.
                if (!stopTimer)
                {
                    this.StopReminder();
                }

            }
        }
    }
    
    /* Métodos estaticos */

    //El recordatorio se dispara si el usuario no esta usando la app, es decir, tracking o challenges
    public static void ResetCounterReminderPlay()
    {
        // Both branches reach SetStop only when no challenge or timer window is open and no UI is
        // being viewed.
        if (!ChallengeController.instance.challengeInitiated && !UIViewsController.instance.displayedWindowsTimer)
        {
            if (!observingUI)
            {
                SetStop();
            }

        }
        else
        {
            if (!observingUI && (!ChallengeController.instance.challengeInitiated && !UIViewsController.instance.displayedWindowsTimer)) {

                SetStop();
            }
        }

    }

    /// <summary>
    /// Restarts the countdown and clears the stop and done flags.
    /// </summary>
    public static void SetStop() {

        stopTimer = false;
        timeLeft = TIME_LAPSE;
        needStopReminder = false;
        donePlayReminder = false;
    }

    public void StopReminder() {

        if (sound != null && sound.isPlaying)
        {
            sound.Stop();
        }
        stopTimer = true;
        needStopReminder = false;

    }

    public void ShowVisualReminderFirstTime()
    {

        // Runs only on the first camera opening, and clears the flag so later calls do nothing.
        if (WelveLorInfo.openedCameraFistTime)
        {
            WelveLorInfo.openedCameraFistTime = false;

            if (DataController.instance.InStandardARMode()) {
                SoundInTracking("Find_A_Cube_With_Camera");
                PlaySoundReminderReady();
            }
            ShowVisualReminder();
        }
    }

    public void ShowVisualReminder() {
        Debug.Log("<trial><license> - ShowVisualReminder() " + DataController.appType);

        if (visualReminder != null && !visualReminder.activeInHierarchy)
        {
            // The prompt art depends on the app type: a cube for PLEIQ, a product indicator for
            // CALBENIX, and a book otherwise.
            if (DataController.appType.Equals(APPTYPE.WELVELOR))
            {
                scriptVisualReminder.SetCube();
            }
            else if (DataController.appType.Equals(APPTYPE.CALBENIX))
            {
                scriptVisualReminder.SetIndicatorProductCalbenix(null, null, DataController.calbenixMode);
            }
            else
            {
                scriptVisualReminder.SetBook();
            }

            visualReminder.SetActive(true);

            anim = maskVisualReminder.GetComponent<Animator>();
            // The mask animator plays the touch animation slowed to 30% while the prompt shows.
            anim.SetBool("touch_correct", true);
            anim.speed = 0.3f;
            anim = null;
        }
    }

    public void HideVisualReminder()
    {
        visualReminder.SetActive(false);

        if(DataController.appMode == APPMODE.APP_INFO)
        {
            scriptVisualReminder.questionHaveResource.SetActive(false);
        }

    }
    public static void StopReminderByObservingUI()
    {
        Debug.Log("<time><reminder> - StopReminderByObservingUI()");
        needStopReminder = true;
        observingUI = true;

    }

    public static void ResetReminderByObservingUI()
    {
        Debug.Log("<time><reminder> - ResetReminderByObservingUI()");
        needStopReminder = false;
        observingUI = false;
        beginPlayReminder = true;
        
    }
    
    //Reproduce el sonido/voz del reminder
    void PlaySoundReminder()
    {
        /* Selecciono el audioSource del recordatorio en el Objeto Generico */
        if(sound == null) {
            sound = GetComponent<AudioSource>();
 
        }

        /* Determino la ruta de acceso del audio */

        if(DataController.instance.InStandardARMode()) {

           // In standard AR mode generic and tracking clips take turns; in other modes only
           // generic clips play.
           if (typeSoundSelect == typeSound.Generic.ToString())
            {
                this.SoundGeneric();
            }
            else
            {

                this.SoundInTracking();
            }

        }
        else {
            this.SoundGeneric();
        }

        /* Reproduzco el sonido del recordatorio */
        if (clipReminder != null && sound != null)
        {
            sound.clip = clipReminder;
            sound.Play();
        }
    }

    //Reproduce el sonido/voz del reminder
    void PlaySoundReminderReady()
    {
        if (clipReminder != null)
        {
            if (soundReady == null)
            {
                soundReady = GetComponent<AudioSource>();
            }

            soundReady.clip = clipReminder;
            soundReady.Play();
        }
    }

    private void SoundGeneric() {

        st = nameSoundsGeneric[nG];
        clipReminder = Resources.Load("Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/Companion/Reminders/" + st) as AudioClip;

        nG++;

        if (nG == nameSoundsGeneric.Length)
        {
            nG = 0;
        }

        typeSoundSelect = typeSound.Tracking.ToString();
    }

    /// <summary>
    /// A name passed in loads that clip directly and leaves the rotation index unchanged, but the
    /// next pick is still switched to generic.
    /// </summary>
    private void SoundInTracking(string nameAudio = null){
        if (string.IsNullOrEmpty(nameAudio))
        {
            st = nameSoundsTracking[nT];
            clipReminder = Resources.Load("Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/Companion/Reminders/In Tracking/" + st) as AudioClip;

            nT++;

            if (nT == nameSoundsTracking.Length)
            {
                nT = 0;
            }
        }
        else
        {
            clipReminder = Resources.Load("Sounds/" + WelveLorInfo.instance.LANGUAGE_APP + "/Companion/Reminders/In Tracking/" + nameAudio) as AudioClip;
        }

        typeSoundSelect = typeSound.Generic.ToString();
    }

    //Reordena como se reproducirán los sonidos
    void DisorderSounds()
    {
        Challenge.DisorderStringOptions(nameSoundsGeneric);
        Challenge.DisorderStringOptions(nameSoundsTracking);
    }
}
