using UnityEngine;

/// <summary>
/// Static state lets other code start or stop the reminder without a reference to this component.
/// </summary>
public class PleIQRemindersTracking : MonoBehaviour
{
    public UIVisualReminder scriptVisualReminder;

    public static float TIME_LAPSE = 10f;

    public static bool donePlayReminder;
    public static bool needStopReminder;
    public static bool beginPlayReminder;
    private static bool stopTimer;
    private static float timeLeft;
    public AudioSource sound;

    private void Awake()
    {
        // Starts idle so the reminder does not run until beginPlayReminder is set.
        donePlayReminder = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Inicia o timer
        if (beginPlayReminder)
        {
            donePlayReminder = true;
            beginPlayReminder = false;
            ResetCounterReminderPlay();
        }
        
        // Aponta para o cubo ou quando termina a animação
        if (!donePlayReminder)
        {
            if (needStopReminder)
            {
                StopReminder();
            }

            // Timer para mostrar a pergunta
            if (!stopTimer)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft <= 0.0f)
                {
                    // Reseta timer 
                    timeLeft = TIME_LAPSE;
                    // The question is only shown while scanning is not already enabled; the timer
                    // restarts every TIME_LAPSE seconds either way.
                    if (!PleIQTrackableEventHandler.canScanResource)
                    {
                        scriptVisualReminder.questionHaveResource.SetActive(true);
                        // Pergunta se tem recursos
                        PleIQTrackableEventHandler.canScanResource = false;                      
                    }
                }

                // Se encostar no cubo
                if (PleIQTrackableEventHandler.isTracking)
                {
                    // Seeing the cube stops the reminder on the next frame through
                    // needStopReminder.
                    timeLeft = TIME_LAPSE;
                    needStopReminder = true;                   
                }
            }
        }
        else if (!stopTimer) 
        {
            StopReminder();
        }
    }

    // Usado quando o usuário clicou em todos os passos e reseta o estado de tocar para facilitar no próximo passo da atividade.
    public static void ResetCounterReminderPlay()
    {
        Debug.Log("<time><reminder><tracking> - ResetCounterReminderPlay()");
        SetStop();
    }

    /// <summary>
    /// Re-arms the full countdown and clears both stop flags so the reminder loop runs again.
    /// </summary>
    public static void SetStop()
    {
        stopTimer = false;
        timeLeft = TIME_LAPSE;
        needStopReminder = false;
        donePlayReminder = false;
    }

    public void StopReminder()
    {
        // Caso de suceder do som está tocando na hora que ele encosta no cubo, a flag para, ele para também
        if (sound != null)
        {
            if (sound.isPlaying)
            {
                sound.Stop();
            }
        }
        stopTimer = true;
        needStopReminder = false;
    }
}
