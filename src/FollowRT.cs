/*
 * Eases this RectTransform toward target's local position, scale and size on each physics step,
 * only while target is active.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class FollowRT : MonoBehaviour
{
    public RectTransform target;

    [Range(0f, 1f)]
    public float blendAmount = 0.001f;

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(target && target.gameObject.activeInHierarchy){
            var rt = GetComponent<RectTransform>();

            // With blendAmount 0.1, a gap of 100 becomes 90, then 81, approaching the target
            // without reaching it.
            rt.localPosition += (target.localPosition - rt.localPosition) * blendAmount;
            rt.localScale    += (target.localScale    - rt.localScale   ) * blendAmount;
            rt.sizeDelta     += (target.sizeDelta     - rt.sizeDelta    ) * blendAmount;
        }
    }
}
