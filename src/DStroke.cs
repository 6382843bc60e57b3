/*
 * Declares a stroke type with a private point array and an empty constructor.
 */
using UnityEngine;

public class DStroke{
    private Vector2[] points;

    public DStroke(Vector2[] points){
        
    }
}
