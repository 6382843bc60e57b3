/*
 * Makes an object jitter around rpos. moveT falls by a random 3 to 5 per second; when it drops
 * below zero, a new target at distance shakeA from rpos in a random direction is chosen. Otherwise
 * the position is lerped with moveT toward that target.
 */
using System;
using UnityEngine;

internal class FunnyDot : MonoBehaviour
{
    public Vector3 rpos;

    public float shakeA = 1;

    private void Update()
    {
        moveT -= Time.deltaTime * UnityEngine.Random.Range(3f, 5f);
        if (moveT < 0)
        {
            moveD = rpos + UnityEngine.Random.rotation * Vector3.left * shakeA;
            moveT = 1;
        }
        else
        {
            transform.localPosition = Vector3.Lerp(moveD, transform.localPosition, moveT);
        }
    }

    private float moveT;
    private Vector3 moveD;

}
