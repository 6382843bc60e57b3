/*
 * Controls the character riding a spinning spiral road. While the game is playing, it turns the
 * whole root to scroll the road, moves itself up or down for falling and jumping, and steers its
 * parent between three lanes. It also reacts to trigger contacts with hazards, road segments and
 * letter pickups. Move runs from FixedUpdate or Update depending on the spiral controller's
 * useFixedUpdate flag, and Update also turns a click or tap that is not over UI into Jump. The
 * spiral controller singleton must exist before Awake, since Initialize reads its start position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SPI_Companion : MonoBehaviour {

    public Companion_In_Canvas m_companion_In_Canvas;

    public bool isGrounded;
    public LayerMask layermask;		

    public LayerMask layermaskObstacles;

    public Animator animatorBoard;

    /// <summary>
    /// gravityTime scales each vertical step together with rotateSpeed; distanceToGround is the
    /// length of the downward ground ray.
    /// </summary>
    float gravityTime = 0.0145f;
    float distanceToGround = 0.35f;
    float jumpGravity = 9;

    /// <summary>
    /// Signed vertical factor: positive moves down, negative moves up. It sits at 1 after landing,
    /// starts negative on a jump and grows each step.
    /// </summary>
    float jump = 1f;
    bool isJumping;
    /// <summary>
    /// True until the first ground contact, so the character first drops onto the road.
    /// </summary>
    bool firstFall = true;

    /// <summary>
    /// Until this time after a HIT contact, Move keeps calling Fall during game over.
    /// </summary>
    float dieTime;
	
	public ParticleSystem particleFriction;	

	/// <summary>
	/// Target local position of the parent; only x changes between lanes.
	/// </summary>
	Vector3 railPosition;

    /// <summary>
    /// Latched while the obstacle ray keeps hitting, so one obstacle causes a single lane change.
    /// </summary>
    bool isAutoMoving;

	/// <summary>
	/// Lane index from -1 to 1: -1 is the lane at x +0.3 and 1 the lane at x -0.3.
	/// </summary>
	int controlPosition;	


    private void Awake()
    {
        Initialize();
    }

    void FixedUpdate () {
        
        if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance!=null && Challenge_LIN_VIS_1_Alphabet_Spiral.instance.useFixedUpdate)
            Move();
    }

    private void Update()
    {
        if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance!=null){
            if(!Challenge_LIN_VIS_1_Alphabet_Spiral.instance.useFixedUpdate)
                Move();
            if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing)
            {

                bool clickOverElement = false;

                // On mobile the UI check needs the touch's fingerId; the jump itself reads mouse
                // button 0, which Unity also raises for touches by default.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (Input.touchCount > 0)
                    {                       
                        clickOverElement = EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                    }
                }
                else
                {
                    clickOverElement = EventSystem.current.IsPointerOverGameObject();
                }


                if (Input.GetMouseButtonDown(0) && !clickOverElement)
                {
                    Jump();
                }
            }
        }
    }

	void Move() {        
        if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing)
        {        
    		if(firstFall){                     
				Fall();
			} 
			// The rotation is per call, not scaled by time, so road speed follows how often Move
			// runs.
			transform.root.Rotate(0, Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed, 0);
			// Slides the parent toward the chosen lane at 5 units per second.
			transform.parent.localPosition = Vector3.MoveTowards(transform.parent.localPosition, railPosition, Time.deltaTime*5);

			if (isJumping)
			{
				particleFriction.Stop();
				// Example: jumpForce 5 and rotateSpeed 1 give jump -4. With fixedDeltaTime 0.02,
				// jumpGravity 9 and multiplier 1, jump grows by 0.18 per call and turns from
				// rising to falling after 23 calls.
				jump += Time.fixedDeltaTime * jumpGravity * Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gravityMultiplier;
			}else{
				// Friction particles and the board shake restart on the first grounded step after
				// a jump.
				if(!particleFriction.isPlaying){
					animatorBoard.SetTrigger("Shake");
					particleFriction.Play();
				}		
			}            

            if (!isGrounded)
            {
                // With jump -4 and rotateSpeed 1 this moves 0.058 units up. Outside a jump, jump
                // stays 1, so an ordinary fall has constant speed.
                transform.position -= Vector3.up * (gravityTime * Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed) * jump;
            }

            RaycastHit hit;
            // A hit within 0.35 units resets jump to 1 and ends both the jump and the initial
            // fall.
            if (Physics.Raycast(transform.position, -transform.up, out hit, distanceToGround, layermask))
            {
                isGrounded = true;
                jump = 1f;
                isJumping = false;
                firstFall = false;
            }
            else
            {
                isGrounded = false;
            }

            RaycastHit hit2;
            // The obstacle ray points forward, tilted left and slightly down, and reaches 2 units.
            Vector3 fwd = transform.forward - transform.right*0.5f-transform.up*0.2f;
            
            if (Physics.Raycast(transform.position, fwd, out hit2, 2, layermaskObstacles))
            {                
                if(!isAutoMoving){
                    int dir = 0;
                    // From the centre lane the dodge side is random: 49 of the 100 values from
                    // Random.Range(0,100) pick 1. From a side lane it steers back to the centre,
                    // since Move(1) lowers x and Move(-1) raises it.
                    if(railPosition.x==0){
						dir = UnityEngine.Random.Range(0,100)>50? 1:-1;	
                        Move(dir);                         
                    }else if(railPosition.x>0){
                        Move(1);
                    }else if(railPosition.x<0){                       
                        Move(-1);
                    }            
                       
                    isAutoMoving = true;
                }
                                      
            }else{
                isAutoMoving = false;
            }
            Debug.DrawRay(transform.position, fwd*2, Color.black);
        }else if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.GameOver){
            // After game over the camera is released, and the character keeps falling only until
            // dieTime.
            SPI_Camera.instance.Release();
            if(Time.time < dieTime){
                Fall();
            }
        }
    }
	
	public void Initialize(){    
		transform.position = Challenge_LIN_VIS_1_Alphabet_Spiral.instance.startPosition;
       	transform.rotation = Quaternion.identity;
		transform.parent.localPosition = Vector3.zero;
		controlPosition = 0;
		// jump starts at 0, so the opening Fall accelerates from rest.
		jump = 0;
		firstFall = true;
		particleFriction.Stop();
	}

    public void StartAnimation(){
        
    }

    public void Jump()
    {

        // Mid-air clicks are ignored until ground contact clears isJumping.
        if (!isJumping)
        {            
            // A jumpForce above rotateSpeed gives a negative jump, which moves the character up.
            jump = -Challenge_LIN_VIS_1_Alphabet_Spiral.instance.jumpForce+Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed;
            isJumping = true;
            m_companion_In_Canvas.SetCelebration();
        }
    }

    public void Move(int dir)
    {
		// Starts from the parent's current position, which may still be sliding toward the
		// previous lane.
		railPosition = transform.parent.localPosition;


		if(dir==-1){ //Left
			// Lanes are 0.3 apart and limited to -1..1: left is allowed from 0 or 1, right from -1
			// or 0. A request past the edge returns before the camera moves.
			if(controlPosition>=0){
				animatorBoard.SetTrigger("Shake");
				railPosition.x += 0.3f;
				controlPosition--;
			}else{
				return;
			}
				
		}else if(dir==1){ //Right
			if(controlPosition<=0){
				animatorBoard.SetTrigger("Shake");
				railPosition.x -= 0.3f;
				controlPosition++;
			}else{
				return;
			}
		}

        //Movimiento camara
        Vector3 position = Challenge_LIN_VIS_1_Alphabet_Spiral.instance.spiCamera.transform.localPosition;
        // Camera x follows the lane index at 0.2 per lane, less than the character's 0.3.
        Challenge_LIN_VIS_1_Alphabet_Spiral.instance.spiCamera.transform.localPosition = new Vector3(0.2f*controlPosition, position.y, position.z);

		
    }

    void Fall()
    {
        // Each Fall step adds jumpGravity plus rotateSpeed and doubles the displacement, so both
        // the opening drop and the death drop speed up quickly.
        jump += Time.fixedDeltaTime * (jumpGravity+Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed);
        transform.position -= Vector3.up * (gravityTime*Challenge_LIN_VIS_1_Alphabet_Spiral.instance.rotateSpeed) * jump*2;
    }

    private void OnTriggerEnter(Collider other)
    {        
        if (other.CompareTag("HIT"))
        {
            // dieTime gives the 0.3 second fall that Move plays once GameOver has set the status.
            dieTime = Time.time+0.3f;
            Challenge_LIN_VIS_1_Alphabet_Spiral.instance.GameOver();
                      
        }else if(other.CompareTag("OBSTACLE")){            
            other.gameObject.SetActive(false);
        }else if(other.name == "spiral_segment"){
            Challenge_LIN_VIS_1_Alphabet_Spiral.instance.MakeRoad(false);
        }else if(other.name == "goal"){
            
        }else{
            // Any other trigger counts as a letter pickup while playing, and it is hidden first so
            // later contacts do not fire.
            if(Challenge_LIN_VIS_1_Alphabet_Spiral.instance.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing){
                other.gameObject.SetActive(false);
                Challenge_LIN_VIS_1_Alphabet_Spiral.instance.SetLetter(other.gameObject.name);
                Challenge_LIN_VIS_1_Alphabet_Spiral.instance.AddLetter();
                string letter = Challenge_LIN_VIS_1_Alphabet_Spiral.instance.lastLetterObtained.ToUpper();
                // In Spanish, Ñ becomes NN for the card option id, giving "UAC_SPINN".
                if (DataController.lang.Equals(DataController.LANGUAGE.ES) && (letter == "Ñ")){
                    letter = "NN";
                }
                ChallengeController.instance.SetOptionInCard(letter,true,"UAC_SPI" + letter);
                Challenge_LIN_VIS_1_Alphabet_Spiral.instance.SetAudioLetter(other);                
                Challenge_LIN_VIS_1_Alphabet_Spiral.instance.AddScore();
            }
            
        }

        
    }


}
