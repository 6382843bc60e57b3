/*
 * A food choice that needs two taps. The first tap pulses its scale and plays its name through the
 * challenge. Every later tap reports a correct or incorrect pick, based on the flag passed to Set.
 * Set must run first, because it adds the BoxCollider that mouse events need and records the base
 * scale.
 */
using UnityEngine;

public class Feed_Pet_Food_Option : MonoBehaviour
{
    private bool good;
    private bool touched;
    private Vector3 initial;

    public void Set(bool g)
    {
        good = g;
        gameObject.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
        initial = transform.localScale;
    }

    private void OnMouseDown()
    {
        if (!touched)
        {
            // One ping-pong loop grows the item to 1.5× and back over 0.5 s each way.
            LeanTween.scale(gameObject, initial * 1.5f, 0.5f).setLoopPingPong(1).setEaseInOutSine();
            Challenge_VIS_NAT_Feed_Pet_1.instance.PlayFoodName(name);
            touched = true;
        }
        else
        {
            if (good)
                Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchCorrectFood(gameObject);
            else
                Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchIncorrectFood();
        }
    }
}
