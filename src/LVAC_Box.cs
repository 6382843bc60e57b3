/*
 * Makes a tappable option box. The first tap plays the box's clip, pulses the box and marks it
 * touched. A second tap in a row submits the box's id for the challenge to judge as correct or
 * wrong. A tap on another box first resets this one through RestoreBox.
 */
using UnityEngine;

public class LVAC_Box : MonoBehaviour
{

    public string id;
    public AudioClip audioClip;

    private Challenge_LIN_VIS_Apply_Cognates_1 mainScript;
    public bool touched;
    
    private void Awake()
    {
        mainScript = Challenge_LIN_VIS_Apply_Cognates_1.instance;
    }

    public void OnMouseDown()
    {
        if (mainScript.blockInteraction)
        {
            return;
        }
        mainScript.RestoreBox(id);

        if (!touched)
        {
            Animate();
            touched = true;
        }
        else
        {
            if (mainScript.IsCorrect(id))
            {
                mainScript.OnDropCorrect(id, transform);
            }
            else
            {
                mainScript.OnDropWrong(id, transform);
            }
        }
    }

    public void Animate()
    {
        mainScript.PlayAudio(audioClip);
        // Grows to 1.2 over 0.5 s and ping-pongs back once.
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.5f).setLoopPingPong(1).setEaseInOutSine();
    }
}
