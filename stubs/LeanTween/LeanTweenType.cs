// Stands in for LeanTween's LeanTweenType (easing curves and loop kinds).
public enum LeanTweenType
{
    notUsed, linear,
    easeInSine, easeOutSine, easeInOutSine,
    easeInCirc, easeOutCirc, easeInOutCirc,
    easeOutBack,
    easeInElastic, easeOutElastic,
    easeOutBounce,
    once, clamp, pingPong
}
