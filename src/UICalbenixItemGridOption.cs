/*
 * Grid cell that only restyles itself: disabling tints the background and gives the icon a
 * material, enabling tints it and clears that material.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixItemGridOption : MonoBehaviour {

	public Image imgObject;
	public Image background;
	public Text textObject;
    
    public void SetDisabled(Color c, Material m){
               
        ((Graphic)background).color = c;
        ((Graphic)imgObject).material = m;


    }

    public void SetEnabled(Color c) {

        ((Graphic)background).color = c;
        ((Graphic)imgObject).material = null;

    }
}
