/*
 * Drives a break time window: a shake animation trigger and a companion voice message that plays
 * or stops only when a clip is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsBreakTime : MonoBehaviour
{
    public CanvasGroup canvasGroupWindowsBreakTime;
    public GameObject windowsBreakTime;

    public Animator anim;
    public AudioSource audio;

    public void ShakeWindows()
    {
        anim.SetTrigger("shake");
    }

    public void PlayMessage()
    {
        // Only Spanish loads a clip from Resources; other languages keep any clip already
        // assigned.
        if(DataController.lang == DataController.LANGUAGE.ES)
        {
            audio.clip = Resources.Load("Sounds/"+DataController.lang+"/Companion/Windows Message/companion_ohh_break_time_windows") as AudioClip;
        }

        if(audio.clip!=null){ 
            audio.Play();
        }
    }
    public void StopMessage()
    {
        if(audio.clip!=null){ 
            audio.Stop();
        }
    }

}
