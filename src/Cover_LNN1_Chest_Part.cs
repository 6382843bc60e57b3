/*
 * Forwards a mouse click on this collider to the chest's TouchChest.
 */
using UnityEngine;

public class Cover_LNN1_Chest_Part : MonoBehaviour
{
	public Cover_LNN1_Chest chest;

    private void OnMouseDown(){
        chest.TouchChest();
    }

}
