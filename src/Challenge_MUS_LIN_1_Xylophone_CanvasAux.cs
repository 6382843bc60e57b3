/*
 * Derives from Challenge and adds only an empty Start method.
 */
using UnityEngine;

public class Challenge_MUS_LIN_1_Xylophone_CanvasAux: Challenge
{
    void Start()
    {

    }

}
