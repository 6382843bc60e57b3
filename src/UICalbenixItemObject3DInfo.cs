/*
 * Serializable grid model: a slug for text and asset lookups, its product and colour names.
 */
using UnityEngine;

[System.Serializable]
public class UICalbenixItemObject3DInfo
{
	public string	        slugObject3D;
	public ARTELMODE 		product;
	public string[]			colors;

	public UICalbenixItemObject3DInfo()
	{
	}

	public UICalbenixItemObject3DInfo( ARTELMODE am )
	{
		product = am;
	}
}
