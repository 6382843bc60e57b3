/*
 * On a win, moves the chosen card onto the main image, hides the card, sets the image material's
 * _MaskV to 0 and plays the option's effect clip, then runs the base win sequence.
 */
using System.Collections;
using UnityEngine;

public class ImageFusionDynamic : ImageImageMultipleSelectionDynamic
{
    protected override IEnumerator OnWin()
    {
        won = true;
        selectedCard.transform.SetParent(mainImage.transform.parent, true);
        yield return StartCoroutine(selectedCard.GetComponent<RectTransform>().AnimateTo(mainImage.rectTransform));

        selectedCard.image.enabled = false;

        // Copying the material first limits the _MaskV change to this image rather than every user
        // of the shared material.
        mainImage.material = new Material(mainImage.material);
        mainImage.material.SetFloat("_MaskV", 0);
        audioSource.clip = GetAudioEffect(o.optionId + "_effect");
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);
        yield return StartCoroutine(base.OnWin());
    }
}
