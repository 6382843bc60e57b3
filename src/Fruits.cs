/*
 * Fruit character that only caches the SoundsHandler on its own object at Start.
 */
using UnityEngine;

public class Fruits : Experience
{
	void Start ()
	{
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();	
	}
}
