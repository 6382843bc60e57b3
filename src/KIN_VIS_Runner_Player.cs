using UnityEngine;

/// <summary>
/// Drives the pet along three lanes: moves toward a target lane and height each frame, advances
/// forward with gameSpeed, reads swipe or arrow input, and steers the camera and road recycling in
/// LateUpdate.
/// </summary>
public class KIN_VIS_Runner_Player : MonoBehaviour {
	#region References
	public Challenge_KIN_VIS_Runner_Pets_1 mainScript;
	private Animator m_animator;
	#endregion
	#region Positions
	/// <summary>
	/// Index into mainScript.xPositions; starts at 1, which assumes at least two lanes, and
	/// GoLeft/GoRight keep it in range.
	/// </summary>
	private int xPositionIndex = 1;
	private float yPositionMax=0.8f;
	private float yActualPos=0.1f;
	/// <summary>
	/// Per-frame step for MoveTowards, not per second, so movement speed depends on frame rate;
	/// GoLeft, GoRight and the jump code overwrite it.
	/// </summary>
	public float maxDistanceDelta;
	#endregion
	#region Dimentions
	private bool grounded=true;
	private float xActualPos;
	#endregion
	#region Swipe
	private Vector2 fingerStartPos = Vector2.zero;
	private float minSwipeDist = 25;
	private float maxSwipeTime = 0.5f;
	private float fingerStartTime = 0f;
	private bool isSwipe = false;
	#endregion

	private float momentumTime=0f;
	
	
	void Awake () {
		mainScript = Challenge_KIN_VIS_Runner_Pets_1.instance;
		m_animator=GetComponent<Animator>();
	}
	// Update is called once per frame
	void Update () {
		//GAME PLAYING-------------------------------------------
		if(mainScript.gameStatus==Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing){
			//ANIMATOR SPEED-------------------------------------------
			m_animator.SetFloat("speed",mainScript.gameSpeed);
			m_animator.SetBool("grounded",grounded);
			// Equals 2.1 for any nonzero gameSpeed (speed / (speed/2) is 2), and gives NaN when
			// gameSpeed is 0.
			m_animator.speed=(mainScript.gameSpeed/((mainScript.gameSpeed/2)))+0.1f;
			//CHARACTER MOVEMENTS-------------------------------------------
			//MOVEMENT HORIZONTAL--------------
			Vector3 targetPos=new Vector3(xActualPos,yActualPos,transform.position.z);
			// Moves x and y together toward the target lane and height, so a lane change and a
			// jump share one step size.
			transform.position=Vector3.MoveTowards(transform.position,targetPos,maxDistanceDelta);
			//MOVEMENT FORWARD--------------
			transform.position+=(new Vector3(0,0,mainScript.gameSpeed)*Time.deltaTime);
			//JUMP CONTROL--------------
			if(!grounded){		
				//MAX HEIGHT--------------
				if(transform.position.y==yPositionMax){
					// Holds the peak until the 0.6 s set in Jump has passed, then aims back at
					// ground height with a slower step of 0.02.
					if(momentumTime<Time.time){
						//DATE MAX HEIGHT--------------
						maxDistanceDelta=0.02f;
						// Landing relies on exact float equality with 0.1, which MoveTowards
						// reaches because it snaps onto the target once within one step.
						yActualPos=0.1f;
					}
				}else{
					//NORMALIZE SPEED--------------
					maxDistanceDelta=0.025f;
				}
				//FALLING TO FLOOR--------------
				if(transform.position.y==0.1f){
					// Only here does the jump end; until then the up key on desktop is ignored
					// because of the grounded check.
					m_animator.SetBool("jumping",false);
					grounded=true;
				}
			}
			
			//MOBILE TOUCH
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				// Every touch is handled, so two fingers can each trigger a move in the same
				// frame.
				if(Input.touchCount > 0){
					foreach(Touch touch in Input.touches){
						switch(touch.phase){
							case TouchPhase.Began:
								isSwipe = true;
								fingerStartTime = Time.time;
								fingerStartPos = touch.position;
								break;
							case TouchPhase.Canceled:
								isSwipe = false;
								break;
							case TouchPhase.Ended:
								float gestureTime = Time.time - fingerStartTime;
								float gestureDist = (touch.position - fingerStartPos).magnitude;

								// A swipe must be shorter than 0.5 s and longer than 25 pixels;
								// slower or shorter touches do nothing.
								if(isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
									Vector2 direction = touch.position-fingerStartPos;
									Vector2 swipeType = Vector2.zero;

									// The dominant axis wins, so each swipe gives exactly one of
									// left, right, up or down; down is ignored.
									if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
										swipeType = Vector2.right * Mathf.Sign(direction.x);
									}else{
										swipeType = Vector2.up * Mathf.Sign(direction.y);
									}
									if(swipeType.x != 0.0f){
										if(swipeType.x > 0.0f){
											GoRight();
										}else{
											GoLeft();
										}
									}
									 
									if(swipeType.y != 0.0f){
										if(swipeType.y > 0.0f){
											// Unlike the arrow key, a swipe up is not checked
											// against grounded, so it can restart a jump mid-air.
											Jump();
										}
									}
								}
							break;
						}
					}
				}
			}else{
				//DESKTOP CONTROLS
				if(Input.GetKeyDown(KeyCode.LeftArrow)){
					GoLeft();
				}else if(Input.GetKeyDown(KeyCode.RightArrow)){
					GoRight();
				}
				if(Input.GetKeyDown(KeyCode.UpArrow) && grounded){
					Jump();
				}
			}

			// Applied after input so this frame's lane change already sets the target used in the
			// next frame.
			xActualPos=mainScript.xPositions[xPositionIndex];
			if(grounded){
				//START AUDIO STEPS
				mainScript.PlayRunningSound();
			}
		}else{
			//GAME WAITING------------------------------------------
			if(mainScript.gameStatus==Challenge_KIN_VIS_Runner_Pets_1.gamestatus.GameOver){
				m_animator.SetFloat("speed",0f);
				m_animator.SetBool("grounded",true);
				m_animator.SetBool("jumping",false);
				m_animator.SetBool("alive",false);
				m_animator.speed=1f;
				momentumTime=0f;
				//CHARACTER MOVEMENTS-------------------------------------------
				yActualPos=0.1f;
				grounded=true;
				// On game over the pet is snapped to the ground so a jump cut short does not leave
				// it floating.
				transform.position=new Vector3(transform.position.x,0.1f,transform.position.z);
			}else if(mainScript.gameStatus==Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Waiting){
				//CHARACTER ANIMATIONS-------------------------------------------
				m_animator.SetBool("alive",true);
			}
		}
	}
	// Update is called once per frame
	// A) MOVE CAMERA TO CAMERA OFFSET
	//		Change the camera Y position to the player position Y
	// B) LOOK AT PLAYER
	// C) GENERATE ROAD BELOW PLAYER
	// 		Make a raycast to recognize the actual road where the player is running
	void LateUpdate () {
		//missing references
		if(mainScript==null)return;
		if(mainScript.cameraTransform==null)return;

		//Make a version of the playerPosition only for the ypos attaced to the center of the gameobject
		Vector3 tempPos=transform.position;
		// The camera follows the pet's x and z only, so jumps do not bob the camera.
		tempPos.y=0;

		// A) CAMERA MOVE TOWARDS
		//====================================================
		Vector3 targetPos = tempPos + mainScript.cameraOffset;
		Vector3 newPos=Vector3.Lerp (mainScript.cameraTransform.position, targetPos, mainScript.cameraSmoothSpeed);
		// x and y are smoothed but z snaps to the target, keeping the camera a fixed distance
		// behind the forward-moving pet.
		Vector3 actualTargetPos = new Vector3 (newPos.x, newPos.y, targetPos.z);
		mainScript.cameraTransform.position = actualTargetPos;

		// B) CAMERA LOOK AT
		//====================================================
		if(mainScript.lookAt)
			mainScript.cameraTransform.LookAt (transform.position + mainScript.lookAtOffset);

		// C) GENERATE ROAD
		// Start position for Raycast is 2 points upper, and 5 bghind the character
		//====================================================
		Vector3 frontRayPoint = new Vector3 (0, 2, transform.position.z - 5);
		Vector3 frontRayDirection = Vector3.down;
		RaycastHit hitRoad;

		//Apply raycast with infinite distance
		if (Physics.Raycast(frontRayPoint, frontRayDirection, out hitRoad, Mathf.Infinity,mainScript.layerMaskRoad)) {
			Debug.DrawRay(frontRayPoint, frontRayDirection * hitRoad.distance, Color.yellow);
			// The ray starts 5 units behind the pet, so the road just passed is reported to
			// mainScript; the hit collider's parent must carry a KIN_VIS_Runner_Road.
			mainScript.NewRoad(hitRoad.transform.parent.GetComponent<KIN_VIS_Runner_Road>());
		}else{
			Debug.DrawRay(frontRayPoint, frontRayDirection * 1000, Color.white);
		}
	}
	
	
	//MOVE LEFT AND RIGHT
	void GoLeft(){
		if(xPositionIndex>0){
			mainScript.PlayMoveSound();
			// Changing lanes drops the target height to the ground and uses a faster step of 0.05.
			yActualPos=0.1f;
			maxDistanceDelta=0.05f;
			xPositionIndex--;
		}
	}
	void GoRight(){
		// Upper bound comes from the lane table, so adding lanes needs no change here.
		if(xPositionIndex<mainScript.xPositions.Length-1){
			mainScript.PlayMoveSound();
			yActualPos=0.1f;
			maxDistanceDelta=0.05f;
			xPositionIndex++;
		}
	}
	void Jump(){
		mainScript.PlayJumpSound();
		// Sets the earliest time the pet may leave the peak; the peak hold is 0.6 s.
		momentumTime=Time.time+0.6f;
		grounded=false;
		yActualPos=yPositionMax;
		m_animator.SetBool("jumping",true);
	}
	
	//CHECK COLLISION OBJECTS
	private void OnTriggerEnter(Collider other) {
		switch (other.tag) {
			case "HIT":
				// Coins are hidden rather than destroyed so the road can reuse them through
				// currentCoin.
				other.gameObject.SetActive(false);
				mainScript.AddCoin();
				break;
			case "OBSTACLE":
				// While a power-up is active obstacles are passed through without ending the game.
				if(!mainScript.powerUpActive){
					mainScript.PlayCrashSound();
					mainScript.gameStatus=Challenge_KIN_VIS_Runner_Pets_1.gamestatus.GameOver;
				}
				break;
			case "DynamicObject":
				other.gameObject.SetActive(false);
				if(!mainScript.powerUpActive)
					mainScript.ActivatePower();
				break;
		}
	}
}
