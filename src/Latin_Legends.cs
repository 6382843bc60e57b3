/*
 * Drives a legends board. One second after start it plays an intro clip, and each PlayLegend call
 * swaps in a legend's clip and writes its title to the TextMeshPro. The ac and textBlackboard
 * fields keep the last choice between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Latin_Legends : Experience
{

    public TextMeshPro tmp;

    AudioClip ac;
    string textBlackboard;

    void Start()
    {

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudio();

        // This starts the parameterless coroutine Play, not Play(string) with a sound name as the
        // other experiences use it.
        StartCoroutine(Play());

	}

    IEnumerator Play()
    {

        yield return new WaitForSeconds(1f);

        ac = soundsHandler.GetSound("latin_legends_1");

        PlayFromClip(ac, 0f);

    }

    void SetAudio()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

    public void PlayLegend(string t)
    {

        Debug.Log("<> PlayLegend() " + t);

        // A key that matches no case leaves ac and textBlackboard unchanged, so the previous clip
        // replays; before any match, the text is set to null.
        switch (t)
        {

            case "flor":
                textBlackboard = "La flor de Nochebuena";
                ac = soundsHandler.GetSound("latin_legends_flor");
                break;
            case "pavo":
                textBlackboard = "El pavo real";
                ac = soundsHandler.GetSound("latin_legends_pavo");
                break;
            case "tirana":
                textBlackboard = "La Tirana";
                ac = soundsHandler.GetSound("latin_legends_tirana");
                break;
            case "kamshout":
                textBlackboard = "Kamshout y el otoño";
                ac = soundsHandler.GetSound("latin_legends_kamshout");
                break;

        }

        PlayFromClip(ac, 0f);
        tmp.text = textBlackboard;

    }

}
