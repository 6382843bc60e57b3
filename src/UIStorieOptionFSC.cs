/*
 * Shows one answer option and plays out its feedback when touched. Touch stops sounds[0], locks
 * the canvas raycaster, marks the option green or red, reports the result to ChallengeController,
 * plays sounds[2] or sounds[3], and then plays this option's clip through sounds[1] if there is
 * one. A correct option then hands control to mainscript.OptionRight; a wrong one plays a retry
 * prompt, restores the option and unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIStorieOptionFSC : MonoBehaviour
{
	public Text textOption;
	public Text textletter;
	public Text textOptionStatus;
	public Image imgOption;
	public GameObject status;
	public Image imgCorrect;
	public Image imgFailed;
	public Image backgroudOption;
	public Color green;
	public Color red;
	public OptionStorieFSC info;
	public Challenge_LIN_VIS_Stories_FSC_1 mainscript;
	public AudioClip clip;
	private float t;
	public void SetInfo(char l, string s, Sprite sp)
	{
		textletter.text = l.ToString();
		textOption.text = s;
		textOptionStatus.text = s;
		imgOption.sprite = sp;
	}
	public void SetCorrect()
	{
		backgroudOption.color = green;
		imgCorrect.gameObject.SetActive(true);
		imgFailed.gameObject.SetActive(false);
		status.SetActive(true);
	}
	public void SetFailed()
	{
		backgroudOption.color = red;
		imgCorrect.gameObject.SetActive(false);
		imgFailed.gameObject.SetActive(true);
		status.SetActive(true);
	}
	public void SetNormal()
	{
		status.SetActive(false);
	}
	public void Touch()
	{
		StartCoroutine(Run());
	}
	private IEnumerator Run()
	{
		mainscript.sounds[0].Stop();
		// The clip is loaded before the feedback sound so it can follow it; a null clip takes the
		// shorter 0.5 s wait instead.
		mainscript.sounds[1].clip = clip;
		mainscript.canvasRaycaster.enabled = false;
		if(info.correct){
			SetCorrect();
			ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION",true,mainscript.UNAME_AC);
			mainscript.sounds[2].Play();
			t = mainscript.sounds[2].clip.length;
		}else{
			SetFailed();
			ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION",false,mainscript.UNAME_AC);
			mainscript.sounds[3].Play();
			t = mainscript.sounds[3].clip.length;
		}
		// Example: a 1.3 s feedback clip gives a 1.5 s wait before the option's own clip.
		yield return new WaitForSeconds(t + 0.2f);
		if(mainscript.sounds[1].clip != null){
			mainscript.sounds[1].Play();
			yield return new WaitForSeconds(mainscript.sounds[1].clip.length + 0.4f);
		}else{
			yield return new WaitForSeconds(0.5f);
		}
		if(info.correct){
			mainscript.OptionRight();
		}else{
			StartCoroutine(SetBack());
		}
	}
	private IEnumerator SetBack()
	{
		yield return new WaitForSeconds(0.5f);
		mainscript.sounds[0].clip = mainscript.soundsVfs.Get<AudioClip>("Instructions/companion_oh_try_again",true);
		mainscript.sounds[0].Play();
		yield return new WaitForSeconds(0.5f);
		SetNormal();
		mainscript.canvasRaycaster.enabled = true;
	}
}
