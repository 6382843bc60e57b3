/*
 * Keeps the AR camera's first child, stored as the shared space background, visible while this
 * object is enabled, and fires the animator's go trigger when clicked.
 */
using UnityEngine;

public class CalbenixPalace : MonoBehaviour {

	public Animator anim;

	private bool showed = false;

	public void Start() {
		ActiveBackground( true );
		showed = true;
	}
	public void OnEnable() {
		if( showed ){
			ActiveBackground( true );
		}
	}
	public void OnDisable() {
		ActiveBackground( false );
	}
	private void ActiveBackground( bool t ){
		WelveLorInfo.spaceBackground = GameObject.Find( "ARCamera" ).transform.GetChild( 0 ).gameObject;
		WelveLorInfo.spaceBackground.SetActive(t);
	}

	private void OnMouseDown(){
		anim.SetTrigger("go");
	}
}
