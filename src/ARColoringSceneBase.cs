/*
 * Starts an AR colouring challenge: on Start it sets the challenge state, loads objectId into
 * objectView and only then starts tracking. For the Zeppelin challenge it also sets a card option
 * when UNAME_AC is set.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;

public class ARColoringSceneBase : Challenge
{
	[Header("VUFORIA AR")]
	public VuforiaBehaviour vuforiaBehaviour;

	public GameObject lightsCamera;

	public GameObject reminderTarget;

	public Animator animMaskTarget;

	public string UNAME_AC = "";

	public string objectId;
	public ARColoringObjectView objectView;

	private void Start()
	{
		complexity = TypeComplexity.Moderate;

		PleIQARController.arInChallenge = true;
		UIViewsController.instance.ShowButtonsExit(false);

		ChallengeController.instance.PlayTimer();

		objectView.LoadObject(objectId);
		objectView.StartTracking();

		if (ChallengeController.instance.challengePlayed == "VIS_NAT_3D_Coloring_Zeppelin" && !string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard("STATIC_OPT", true, UNAME_AC);
		}
	}

	/// <summary>
	/// Closes the challenge with false as its argument.
	/// </summary>
	public void TouchButtonBack()
	{
		CloseChallenge(false);
	}
}
