/*
 * Makes a xylophone bar touchable: a tap plays its clip, pushes the bar along z so PBDSpring
 * brings it back, and hands the key to the challenge. All of this is gated by the static
 * keyAvailable, shared by every key. Other methods fade the bar to gray and show or hide its
 * Checkmark, N and L children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoteKey: MonoBehaviour
{
    PBDSpring spring;

    /// <summary>
    /// One flag for all keys; the challenge closes it while judging an answer.
    /// </summary>
    public static bool keyAvailable = true;

    public AudioSource oas;
    public AudioClip clip;
    public Challenge_MUS_LIN_1_Xylophone challenge;
    public Color color;

    public string note;

    [HideInInspector]
    public int index;

    void Start()
    {
        spring = GetComponent<PBDSpring>();
    }

    /// <summary>
    /// Lerps the material colour to mid gray over half a second.
    /// </summary>
    IEnumerator gogray()
    {
        Color ac = GetComponent<Renderer>().material.color;
        float s = 1;
        while(s > 0)
        {
            s -= Time.deltaTime*2.0f;
            if(s < 0) s = 0;

            GetComponent<Renderer>().material.color = Color.Lerp(new Color(0.5f, 0.5f, 0.5f), ac, s);

            yield return new WaitForEndOfFrame();
        }
    }

    public void GoGray()
    {
        StartCoroutine(gogray());
    }

    public float touch_force = 0.1f;

    void OnMouseDown()
    {
        if(keyAvailable)
        {
            Debug.Log("<notekey> - Touch Key " + note);
            // The colour read at tap time is what the challenge sends to the visualizer.
            color = GetComponent<Renderer>().material.color;

            oas.clip = clip;
            oas.Play();
            // The PBDSpring on this object pulls the bar back to its start position.
            spring.transform.position += new Vector3(0.0f, 0.0f, touch_force);

            challenge.OnKeyTouch(this);
        }
    }

    public void HideCM()
    {
        transform.Find("Checkmark").gameObject.SetActive(false);
    }

    public void ShowCM()
    {
        transform.Find("Checkmark").gameObject.SetActive(true);
    }

    public void HideN()
    {
        transform.Find("N").gameObject.SetActive(false);
    }

    public void ShowN()
    {
        transform.Find("N").gameObject.SetActive(true);
    }

    public void HideL()
    {
        transform.Find("L").gameObject.SetActive(false);
    }

    public void ShowL()
    {
        transform.Find("L").gameObject.SetActive(true);
    }

    /// <summary>
    /// Only the first letter is shown, upper-cased, so "SOL" shows S.
    /// </summary>
    public void SetTextNoteInXylophone( string w )
    {
        transform.Find("L").GetComponent<TextMesh>().text = w.ToUpper()[0] + "";
    }
}
