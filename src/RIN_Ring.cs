/*
 * Moves a single ring from the companion to a target and back. While play is on and the ring is
 * idle, each FixedUpdate casts a ray along the companion's forward axis to pick a tower target, or
 * a fixed miss point. Trow starts the flight and reports misses at once. FixedUpdate then moves
 * the ring along an arc until it reaches the target. TargetReach leaves a coloured copy on the
 * tower, reports a hit, and calls Restore to park the ring back at the companion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorriRex;

public class RIN_Ring : MonoBehaviour
{
    public bool isFlying;

    private Transform companionTransform;
    private float journeyTimeInitial;
    float startTime, journeyTime = 0.5f;
    private Vector3 targetPostion;
    /// <summary>
    /// Set by the latest aiming raycast; Trow reads it, so a throw uses the aim from the last
    /// physics step.
    /// </summary>
    private bool niceTrow;
	private MeshRenderer meshRenderer;
	private Color currentRingColor;
    public Challenge_MAT_VIS_1_Rings mainScript;
    Transform targetTower;

    /// <summary>
    /// Keys for the fail messages; RunFailMsg compares against these same strings to pick the
    /// sound.
    /// </summary>
    string[] messages = { "companion_try_again", "companion_oh_was_close" };
    const string TROW = "TROW";
    Vector3 initScale;

	void Awake()
	{
		this.meshRenderer = GetComponent<MeshRenderer> ();
        journeyTimeInitial = journeyTime;
	}

	// Use this for initialization
	void Start () 
	{
        // Found by object name at Start, so a scene object called CanvasChallenge is required.
        mainScript = GameObject.Find("CanvasChallenge").gameObject.GetComponent<Challenge_MAT_VIS_1_Rings>();
    }

    void FixedUpdate () 
	{
        if (Challenge_MAT_VIS_1_Rings.instance == null)
            return;

		if (Challenge_MAT_VIS_1_Rings.instance.gameStatus == Challenge_MAT_VIS_1_Rings.GAME_STATUS.Playing)
		{
			if (isFlying) 
			{
                if (!niceTrow)
                {
                    transform.Rotate(5f, 6f, 7f);
                }

                // The arc centre is the midpoint moved 1 unit down. Slerping the two offsets
                // around it bends the path upward.
                Vector3 companionMiddle = (companionTransform.position + targetPostion) * 0.5f;
				companionMiddle -= new Vector3 (0f, 1f, 0f);
				Vector3 startRelCenter = companionTransform.position - companionMiddle;
				Vector3 endRelCenter = targetPostion - companionMiddle;
				// Slerp clamps fracComplete to 1, so once the journey time has passed the ring
				// lands exactly on the target.
				float fracComplete = (Time.time - startTime) / journeyTime;
				transform.position = Vector3.Slerp (startRelCenter, endRelCenter, fracComplete);
				transform.position += companionMiddle;
				
				// Vector3 equality is approximate in Unity, so the clamped end position matches
				// the target.
				if (transform.position == targetPostion) 
				{	
					TargetReach ();
				}
			} 
			else 
			{
                RaycastHit hit;
                Vector3 from = companionTransform.position;
                // The ray starts 0.9 units above the companion and only hits colliders on
                // towerLayer.
                from.y += 0.9f;

                if (Physics.Raycast(from, companionTransform.forward, out hit, Mathf.Infinity, Challenge_MAT_VIS_1_Rings.instance.towerLayer))
                {
                    Debug.DrawRay(from, companionTransform.forward * hit.distance, Color.yellow);

                    niceTrow = true;

                    Vector3 adjustedTowerPosition = hit.collider.transform.position;
                    adjustedTowerPosition.y += 0.8f;

                    targetPostion = adjustedTowerPosition;
                    // Flight time scales with distance: 0.5 × 3 units gives 1.5 s.
                    journeyTime = journeyTimeInitial * hit.distance;
                    targetTower = hit.transform;
                }
                else
                {
                    niceTrow = false;
                    targetTower = null;
                    journeyTime = journeyTimeInitial * 4f;
                    // A miss takes 0.5 × 4 = 2 s. Its x uses the rotation quaternion's y
                    // component, e.g. a 20° turn gives about 0.174, so x ≈ 1.74.
                    targetPostion = new Vector3(companionTransform.rotation.y * 10f, 0f, 5f);
                }
            }
		}
        else
        {
            // Outside Playing the ring snaps back every step and gets a new colour each time.
            Restore();
        }
	}

    public void Init(Transform _companionTransform)
    {
        // initScale is captured before Restore halves the scale; otherwise it would stay zero.
        initScale = transform.localScale;

        companionTransform = _companionTransform;
        // Towers only count trigger contacts from colliders tagged HIT.
        transform.tag = "HIT";
        Restore();
    }

    public void Restore()
    {
        // Does nothing until Init has supplied the companion.
        if (companionTransform != null)
        {
            transform.tag = "HIT";
            isFlying = false;
            niceTrow = false;
            Vector3 position = companionTransform.position;
            position.y += 0.2f;
            transform.position = position;
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            targetPostion = Vector3.zero;
            currentRingColor = Challenge_MAT_VIS_1_Rings.instance.GetColor();
            meshRenderer.material.color = currentRingColor;
            transform.localScale = initScale / 2f;
        }
    }

    public void Trow() 
	{
        if (Challenge_MAT_VIS_1_Rings.instance.gameStatus == Challenge_MAT_VIS_1_Rings.GAME_STATUS.Playing)
        {
            // The ring waits at half size and flies at full size.
            transform.localScale = initScale;
            startTime = Time.time;
            isFlying = true;

            if (!niceTrow)
            {
                mainScript.timesIncorrect++;
                int counter = mainScript.randomNumbersToBeUsed.Count;

                int i = Random.Range(0, mainScript.randomNumbersToBeUsed.Count);
                int value = mainScript.randomNumbersToBeUsed[i];

                if(counter >= 2){
                    value += 1; //el nro siguiente
                }

                Debug.Log("<challenge><ac> - BAD TROW " + value);
                ChallengeController.instance.SetOptionInCard(TROW, false, "UAC_SRIN" + value);

                // The third miss in a row replays the intro and clears the streak; otherwise there
                // is a 29% chance of a fail message.
                if (mainScript.timesIncorrect == 3)
                {
                    mainScript.PlayIntro();
                    mainScript.timesIncorrect = 0;
                }
                else
                {
                    if (Random.Range(0, 100) > 70)
                    {
                        ShowFailMessage();
                    }
                }
            }
        }
    }

    private void TargetReach()
    {
		meshRenderer.material.color = currentRingColor;

        // The copy is made at the landing point at quarter scale; on a miss it stays there
        // unparented.
        Transform ringFited = Instantiate(Challenge_MAT_VIS_1_Rings.instance.ringFit, Vector3.zero, Quaternion.identity);
        ringFited.localScale = Vector3.one / 4f;
        ringFited.position = transform.position;

        #region ParentThings
        if (targetTower != null)
        {
            ringFited.SetParent(targetTower);
        }
        #endregion ParentThings

        ringFited.GetComponent<MeshRenderer>().material.color = currentRingColor;

        // Started by name with the copy as its argument, so each landing positions its own copy.
        StartCoroutine("AdjustRing", ringFited);
        
        if (niceTrow)
        {
            RIN_Tower t = targetTower.gameObject.GetComponent<RIN_Tower>();

            if (t != null)
            {
                Debug.Log("<challenge><ac> - NICE TROW " + t.towerNumber);
                ChallengeController.instance.SetOptionInCard(TROW, true, "UAC_SRIN" + t.towerNumber);
            }
        
            mainScript.PlayClingRing();
            mainScript.ringsObtain++;
            Challenge_MAT_VIS_1_Rings.instance.particleRingOk.transform.position = this.transform.position;
            Challenge_MAT_VIS_1_Rings.instance.particleRingOk.Play();
        }

        // Parks the ring at the companion so the next throw can start.
        Restore();
	}

    IEnumerator AdjustRing(Transform t)
    {
        if (targetTower != null)
        {
            // The tower position is read before the 1 s wait. The copy is then centred on it,
            // keeping its own height, and set upright.
            Vector3 towerPosition = targetTower.position;
            yield return new WaitForSeconds(1f);
            towerPosition.y = t.position.y;
            t.rotation = Quaternion.identity;
            t.position = towerPosition;
        }
        yield return null;
    }

    void ShowFailMessage()
    {
        StartCoroutine(RunFailMsg());
    }
    
    IEnumerator RunFailMsg()
    {
        // The 1 s delay lets the missed ring travel before the message appears.
        yield return new WaitForSeconds(1f);
        
        var msg = messages[Random.Range(0, messages.Length)];
        UIViewsController.instance.companionMsg.SetOneLine(DataController.instance.GetTextActivities(msg));
        UIViewsController.instance.companionMsg.ShowMessage (2f, false);

        if (mainScript)
        {
            if (msg == "companion_oh_was_close")
            {
                mainScript.PlayOhWasClose();
            }
            else if (msg == "companion_try_again")
            {
                mainScript.PlayTryAgain();
            }
        }
    }
}
