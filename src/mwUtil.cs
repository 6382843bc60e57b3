/*
 * Loads two companion voice clips from Resources, under a folder named after the app language in
 * upper case.
 */
using System;
using UnityEngine;


public class MWUtil : MonoBehaviour
{
    public AudioSource crmw;
    public AudioSource sorry;
    public AudioSource thanks;
    public AudioSource pls;

    void Start()
    {
        var prex = "Sounds/" + WelveLorInfo.instance.LANGUAGE_APP.ToUpper() + "/Companion/";
        // The as cast gives a null clip if nothing suitable is found.
        crmw.clip = Resources.Load(prex + "companion_choose_magic_word_correct") as AudioClip;
        sorry.clip = Resources.Load(prex + "companion_sorry") as AudioClip;
    }
}
