/*
 * Runs the scripted story intro: after one second it plays the opening clip through the linked
 * Redcap, then plays four topic clips in turn, revealing buttons[0] to buttons[3] as each starts.
 * Each wait is the previous clip's length plus one second, so with a 5 s opening the first topic
 * starts at 1 + 5 + 1 = 7 s. redcap and at least four buttons must be set before Start.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Redcap_Story : Experience
{
    [HideInInspector] public Redcap redcap;
    public TextMeshPro tmp;

    AudioClip ai;

    public List<GameObject> buttons = new List<GameObject>();

    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(1);
        ai = soundsHandler.GetSound("redcap_story_1");
        redcap.PlayClip(ai);

        yield return new WaitForSeconds(ai.length + 1);
        ai = soundsHandler.GetSound("narrador");
        redcap.PlayClip(ai);
        buttons[0].SetActive(true);

        yield return new WaitForSeconds(ai.length + 1);
        ai = soundsHandler.GetSound("personajes");
        redcap.PlayClip(ai);
        buttons[1].SetActive(true);

        yield return new WaitForSeconds(ai.length + 1);
        ai = soundsHandler.GetSound("tiempo");
        redcap.PlayClip(ai);
        buttons[2].SetActive(true);

        yield return new WaitForSeconds(ai.length + 1);
        ai = soundsHandler.GetSound("ambiente");
        redcap.PlayClip(ai);
        buttons[3].SetActive(true);

        yield return new WaitForSeconds(ai.length);
    }
}
