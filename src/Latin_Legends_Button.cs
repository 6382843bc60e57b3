/*
 * Forwards a click on a board button to PlayLegend with this button's type key.
 */
using UnityEngine;

public class Latin_Legends_Button : MonoBehaviour
{

    [HideInInspector]
    public Latin_Legends ll;

    public string type;

    public void OnMouseDown()
    {

        Debug.Log("<> Touch Button");

        ll.PlayLegend(type);

    }

}
