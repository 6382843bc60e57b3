/*
 * Raises a zeppelin above its start point, then lets a joystick fly it until it leaves a
 * rectangle, when everything resets. PlayAction starts the raise coroutine, which shows the
 * joystick and clouds and sets moving. Update then steers the zeppelin and checks the bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CalbenixZeppelinAR : MonoBehaviour {
	public GameObject clouds;


	public float elevation = 1f;

	public GameObject zeppelin;
	public float moveVel = 1f;
	public float rotVel = 300f;
	public Joystick joystick;
	public Transform sizeMarker;


	private bool raising = false;
	private bool moving = false;

	private Vector3 initialPos;
	private Vector3 raisedPos;
	private Quaternion initialRot;
	// Use this for initialization
	void Awake() {
	}

	private IEnumerator RaiseZeppelin() {
		raising = true;
		yield return StartCoroutine( SceneUtils.TransformObjectLocal( zeppelin, raisedPos, initialRot, 2f, SceneUtils.SmoothMap ) );
		joystick.gameObject.SetActive( true );
		clouds.SetActive( true );
		moving = true;
	}
	public void PlayAction() {
		// raising stays true through the flight and is cleared only on reset, so repeated calls
		// cannot stack raise coroutines.
		if ( !raising ) {
			StartCoroutine( RaiseZeppelin() );
		}
	}

	void Start() {
		initialPos = zeppelin.transform.localPosition;
		initialRot = zeppelin.transform.localRotation;
		raisedPos = initialPos + Vector3.up * elevation;
	}
	// Update is called once per frame
	void Update() {
		//Movimentando o zepelim
		if ( moving ) {
			Vector3 mov = ( transform.forward * joystick.Y + transform.right * joystick.X ).normalized;
			// Speed scales with stick deflection: X 0.6 and Y 0.8 give length 1 and the full
			// moveVel, while the next line turns the heading toward the stick direction.
			zeppelin.transform.position += zeppelin.transform.forward * ( moveVel * Time.deltaTime * Mathf.Sqrt( joystick.X * joystick.X + joystick.Y * joystick.Y ) );
			MathUtils.AlignAxis( zeppelin.transform, Vector3.forward, mov, rotVel * Time.deltaTime );

			// The bounds mirror sizeMarker's local offset, so a marker at (-2, 0, 3) allows x in
			// -2..2 and z in -3..3.
			if ( ( zeppelin.transform.localPosition.x > Mathf.Abs( sizeMarker.localPosition.x ) ||
				zeppelin.transform.localPosition.x < -Mathf.Abs( sizeMarker.localPosition.x ) ||
				zeppelin.transform.localPosition.z > Mathf.Abs( sizeMarker.localPosition.z ) ||
				zeppelin.transform.localPosition.z < -Mathf.Abs( sizeMarker.localPosition.z ) ) ) {
				moving = false;
				raising = false;
				joystick.gameObject.SetActive( false );  //Reseta o estado
				clouds.SetActive( false );

				zeppelin.transform.localPosition = initialPos;
				zeppelin.transform.localRotation = initialRot;
			}
		}
	}
}
