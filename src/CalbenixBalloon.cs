using UnityEngine;

public class CalbenixBalloon : MonoBehaviour {
	public Vector3 windVel;
	public Transform balloon;
	private Vector3 V;


	public Joystick joystick;
	public float controlVel;

	public GameObject companion;
	public GameObject clouds;

	public AudioSource fireSound;
	private float fireTd;  //st = sample time

	//Elevação automática do balão e efeito de "amortecimento"

	public float hopTarget = 0.3f;  //Altura que o balão procura ter a todo instante
	public float hopForce = 0.05f;
	public float damp = 0.01f;   //De 1 a 0
	public float windUpFactor = 0.2f;
	public float windTurbulenceFreq = 0.001f;  //0 a 1


	private Vector3 initPos;
	private float windTurbulence;

	private int state = 0;  //0 - parado, 1 - fazendo coisas na tela
	private bool initSaved = false;


	// Use this for initialization
	void Start() {
		// Start runs after the first OnEnable, so the reset there uses initPos only from the
		// second enable on.
		initPos = balloon.localPosition;
		initSaved = true;
	}
	/// <summary>
	/// Each activation returns the balloon to idle: helpers hidden, velocity zero, back at its
	/// start spot.
	/// </summary>
	private void OnEnable() {
		Debug.Log( "awaken" );
		state = 0;
		clouds.SetActive( false );
		companion.SetActive( false );
		joystick.gameObject.SetActive( false );
		V = Vector3.zero;
		if ( initSaved ) balloon.localPosition = initPos;
	}
	void FixedUpdate() {
		if ( state == 1 ) {

			//Turbulência aleatória com gradiente suave
			windTurbulence = Mathf.Lerp( windTurbulence, Random.Range( -1f, 1f ), windTurbulenceFreq );


			V *= (1f - damp);  //Amortece velocidade

			Vector3 np = balloon.localPosition + V * Time.fixedDeltaTime;

			np += windVel * Time.fixedDeltaTime;  //Aplica vento
			np += ( Vector3.right * Time.fixedDeltaTime * joystick.X + Vector3.forward * Time.fixedDeltaTime * joystick.Y ) * controlVel;  //Controle do balão
			// Pulls the height a fraction hopForce toward hopTarget plus turbulence each step; at
			// height 0 with target 0.3 and force 0.05 it rises 0.015.
			np += Vector3.up * ( hopTarget + windTurbulence * windUpFactor - np.y ) * hopForce;  //Reajuste de altura do balão

			// This is the new position minus the old one, the motion just applied,
			// and it feeds the next step.
			V = (np - balloon.localPosition) / Time.fixedDeltaTime;  //Encontra velocidade

			fireTd -= Time.fixedDeltaTime;
			// Burner sound plays at random 4 to 7 second intervals.
			if ( fireTd < 0 ) {
				fireSound.Play();
				fireTd = Random.Range( 4f, 7f );
			}


			balloon.localPosition = np;
		}
	}
	private void OnMouseDown() {
		// The first tap starts the flight; later taps do nothing until OnEnable resets the state.
		if ( state == 0 ) {
			state = 1;
			clouds.SetActive( true );
			companion.SetActive( true );
			joystick.gameObject.SetActive( true );
		}
		Debug.Log( "clicked" );
	}

	// Update is called once per frame
	void Update() {
		
	}
}
