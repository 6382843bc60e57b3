/*
 * Shows a running percentage as a Scrollbar's size, where 100 fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Scrollbar bar;

    public float completed;

    void Start()
    {
        bar = GetComponent<Scrollbar>();
    }

    public void IncreaseBar(float value)
    {
        completed += value;
        // For example, completed of 40 gives a size of 0.4.
        bar.size = completed / 100f;
    }

    public void ResetBar()
    {
        completed -= completed;
        bar.size = 0f;
    }
}
