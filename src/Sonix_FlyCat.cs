/*
 * Forwards clicks on this object to the assigned Sonix, which must be set before any click.
 */
using UnityEngine;

public class Sonix_FlyCat : MonoBehaviour
{
    [HideInInspector]
    public Sonix sonix;


    void OnMouseDown()
    {
        sonix.PlayInteraction();
    }

}
