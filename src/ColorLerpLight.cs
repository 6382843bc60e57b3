/*
 * Swings the light's colour back and forth between a and b; one pass takes 1/_speed seconds.
 */
using UnityEngine;

public class ColorLerpLight : MonoBehaviour {
    public Light _light;
    public float _speed;
    public Color32 a, b;

    void Update () {
        _light.color = Color.Lerp(a, b, Mathf.PingPong(Time.time * _speed, 1f));
	}
}
