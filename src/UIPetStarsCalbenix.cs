/*
 * Shows a rating by turning the first numberStars stars gold one at a time, 0.3 seconds apart;
 * ResetStars turns every star grey.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPetStarsCalbenix : MonoBehaviour
{
    public List<UIPetStarCalbenix> stars;

    [HideInInspector] public int numberStars;

    private int i;

    public void ShowStars()
    {
        i = 0;
        StartCoroutine(Continue());
    }

    private IEnumerator Continue()
    {
        foreach(UIPetStarCalbenix star in stars)
        {
            // The foreach caps the count, so a numberStars larger than the list lights every star;
            // example: 3 of 5 lights stars 0 to 2.
            if (i < numberStars)
            {
                yield return new WaitForSeconds(0.3f);
                stars[i].PutGold();
                i++;
            }
        }
    }

    public void ResetStars()
    {
        foreach (UIPetStarCalbenix star in stars)
        {
            star.PutGrey();
        }
    }
}
