/*
 * Makes a UI character hop in place, rising by jumpingDistance while scaling up, then settling
 * back. Start caches the resting pose and begins sporadic jumps. AnimateMove and
 * AnimateSporadicJump swap the running loop through the stored jumpAnimation enumerator, which
 * lets StopCoroutine end exactly the loop that is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILittleCharacterAnimations : MonoBehaviour
{
    Transform t;
    Vector2 basePosition, jumpPosition;
    public float minDelayToJump, maxDelayToJump, jumpingDistance;
    public float scaleMultiplier;
    Vector2 baseScale, jumpScale;

    IEnumerator jumpAnimation;

    void Start()
    {
        t = transform;
        basePosition = t.localPosition;
        baseScale = t.localScale;
        // The top of a hop is the resting position raised by jumpingDistance, with scale
        // multiplied by scaleMultiplier. Both loops read these values, so the public methods
        // should only be called after Start.
        jumpPosition = new Vector2(basePosition.x, basePosition.y + jumpingDistance);
        jumpScale = t.localScale * scaleMultiplier;
        jumpAnimation = AnimateJumping();
        StartCoroutine(jumpAnimation);
    }

    IEnumerator AnimateJumping()
    {
        float interpolator = 0;
        float upDuration = 0.25f, downDuration = 0.5f;
        while (true)
        {
            // interpolator can pass 1 on the last frame. With 0.02 s frames it rises by 0.08 each
            // step and reaches 1.04 after 13 frames. Vector2.Lerp clamps its parameter to 0..1.
            while (interpolator < 1f)
            {
                interpolator += Time.deltaTime / upDuration;
                float interpolation = LerpUtils.EaseOut(interpolator);
                t.localPosition = Vector2.Lerp(basePosition, jumpPosition, interpolation);
                t.localScale = Vector2.Lerp(baseScale, jumpScale, interpolation);
                yield return null;
            }
            interpolator = 0;
            // The character falls twice as slowly as it rose, 0.5 s against 0.25 s, easing in.
            while (interpolator < 1f)
            {
                interpolator += Time.deltaTime / downDuration;
                float interpolation = LerpUtils.EaseIn(interpolator);
                t.localPosition = Vector2.Lerp(jumpPosition, basePosition, interpolation);
                t.localScale = Vector2.Lerp(jumpScale, baseScale, interpolation);
                yield return null;
            }
            interpolator = 0;
            // The pause between hops is random, between minDelayToJump and maxDelayToJump.
            yield return new WaitForSeconds(Random.Range(minDelayToJump, maxDelayToJump));
        }

    }

    IEnumerator AnimateMovingJump()
    {
        float interpolator = 0;
        // Moving jumps rise and fall in 0.25 s each and repeat with no pause between hops.
        float upDuration = 0.25f, downDuration = 0.25f;
        while (true)
        {
            while (interpolator < 1f)
            {
                interpolator += Time.deltaTime / upDuration;
                float interpolation = LerpUtils.EaseOut(interpolator);
                t.localPosition = Vector2.Lerp(basePosition, jumpPosition, interpolation);
                t.localScale = Vector2.Lerp(baseScale, jumpScale, interpolation);
                yield return null;
            }
            interpolator = 0;
            while (interpolator < 1f)
            {
                interpolator += Time.deltaTime / downDuration;
                float interpolation = LerpUtils.EaseIn(interpolator);
                t.localPosition = Vector2.Lerp(jumpPosition, basePosition, interpolation);
                t.localScale = Vector2.Lerp(jumpScale, baseScale, interpolation);
                yield return null;
            }
            interpolator = 0;

        }

    }

    public void AnimateMove()
    {
        if (jumpAnimation != null)
        {
            StopCoroutine(jumpAnimation);
        }

        jumpAnimation = AnimateMovingJump();
        StartCoroutine(jumpAnimation);
    }

    public void AnimateSporadicJump()
    {
        if (jumpAnimation != null)
        {
            StopCoroutine(jumpAnimation);
        }

        jumpAnimation = AnimateJumping();
        StartCoroutine(jumpAnimation);

    }
}
