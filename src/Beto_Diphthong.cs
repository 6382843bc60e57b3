/*
 * Runs a diphthong quiz round. Start picks car, door or fire and launches Run, which plays an
 * intro, shows the cloud and that picture with its word hidden, waits five seconds, then plays the
 * answer and reveals the word before hiding everything. canTouch is false for the whole round, so
 * only clicks after it count. Each accepted click starts a new round and Beto's help animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class Beto_Diphthong : Experience
{
	[HideInInspector]
    public Beto_Hub beto;
	[HideInInspector]
    public Cloud_Comic cloud;
	private AudioClip ai;
	private int nr = 0;
	private int lastNS = -1;
	private string currentOption;
	private GameObject currentPlaneOption;
	private GameObject currentWord;
	private bool canTouch;
	private GameObject pDoor;
	private GameObject pFire;
	private GameObject pCar;
	
	void Start ()
	{
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudio();
		SetRandomObject();
		SetObject();
		StartCoroutine(Run());
	}
	
	private IEnumerator Run()
	{
		canTouch = false;
		yield return new WaitForSeconds(1f);
		ai = soundsHandler.GetSound("beto_diphthong_1");
		PlayFromClip(ai, 0);
		// With a 3 s intro clip, the cloud appears at 1 + 3 + 1 = 5 s, the picture at 6 s and the
		// answer at 11 s.
		yield return new WaitForSeconds(ai.length + 1);
        cloud.ShowCloud();
		yield return new WaitForSeconds(1);
		currentPlaneOption.SetActive(true);
		currentWord.SetActive(false);
		yield return new WaitForSeconds(5);
		ai = soundsHandler.GetSound("beto_diphthong_correct_" + currentOption);
		PlayFromClip(ai, 0);
		currentWord.SetActive(true);
		yield return new WaitForSeconds(ai.length + 1);
		currentPlaneOption.SetActive(false);
        cloud.HideCloud();
		canTouch = true;
	}

    private void OnMouseDown()
	{
		if (canTouch)
		{
			SetRandomObject();
            SetObject();
			StartCoroutine(Run());
            StartCoroutine(beto.ShowHelpUp());
		}
    }

    private void SetAudio()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }

    private void SetRandomObject()
    {
		// Draws again until the number differs from the last one, so the same picture never comes
		// twice in a row. lastNS starts at -1, so the first pick can be any of 1 to 3.
		do
        {
            nr = UnityEngine.Random.Range(1, 4);
        }
        while (lastNS == nr);
        if (nr == 1)
        {
            currentOption = "car";
        }
        else if (nr == 2)
        {
            currentOption = "door";
        }
        else if (nr == 3)
        {
            currentOption = "fire";
        }
		lastNS = nr;
	}

    private void SetObject()
    {
		pDoor = gameObject.transform.Find("plane_object_door").gameObject;
		pCar = gameObject.transform.Find("plane_object_car").gameObject;
		pFire = gameObject.transform.Find("plane_object_fire").gameObject;
		pDoor.SetActive(false);
		pCar.SetActive(false);
		pFire.SetActive(false);

		if (currentOption == "door")
		{
			currentPlaneOption = pDoor;
		}
		else if (currentOption == "car")
		{
			currentPlaneOption = pCar;
		}
		else if (currentOption == "fire")
		{
			currentPlaneOption = pFire;
		}

		currentWord = currentPlaneOption.transform.GetChild(0).gameObject;
	}
}
