/*
 * Animates the hint hand between two transforms. Move shows the pressed or normal sprite, then
 * lerps the hand from start to end, reading both positions every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHandMove2 : MonoBehaviour
{
    public Sprite handNormalImage;
    public Sprite handTouchImage;

    public RectTransform hand;
    public Image handImage;

    public IEnumerator Move(bool pressed, Transform start, Transform end, float duration)
    {
        float t = 0;
        handImage.sprite = pressed ? handTouchImage : handNormalImage;
        while (t < 1)
        {
            // With a duration of 0.5 at 60 fps, t passes 1 after about 30 frames; Vector2.Lerp
            // clamps t, so the hand ends exactly on end.
            t += Time.deltaTime / duration;
            hand.position = Vector2.Lerp(start.position, end.position, t);
            yield return new WaitForEndOfFrame();
        }
    }

	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
}
