/*
 * Holds three UI Text fields and an Inspector-hidden progress type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgressParameters : MonoBehaviour
{
    public Text title;
    public Text parametTitle;
    public Text subTitle;

    [HideInInspector] public TYPE_PROGRESS_PARAM type;
}
