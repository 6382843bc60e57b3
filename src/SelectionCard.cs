/*
 * A touchable answer card. It forwards pointer-down events to onTouch while interaction is
 * allowed, and drives its Animator and check mark for right and wrong feedback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectionCard : MonoBehaviour, IPointerDownHandler
{
    bool canInteract = true;
    public System.Action<SelectionCard> onTouch;

    public AudioSource audioSource;
    public Image image;
    public Image image2;
    public Text text;
    public GameObject checkMark;

    #region Esos que manejan los toques

    /// <summary>
    /// Restores the touchable state and the neutral look after AnimateRight.
    /// </summary>
    public void Reset()
    {
        canInteract = true;
        GetComponent<Animator>().SetBool("touch_correct", false);
        checkMark.SetActive(false);
    }
  
    public void AnimateRight()
    {
        canInteract = false;

        // verde
        GetComponent<Animator>().SetBool("touch_correct", true);
        checkMark.SetActive(true);
    }

    /// <summary>
    /// Only fires the animation trigger; unlike AnimateRight, it leaves the card touchable.
    /// </summary>
    public void AnimateWrong()
    {
        // rojo
        GetComponent<Animator>().SetTrigger("touch_incorrect");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!canInteract)
        {
            Debug.Log("cant interact");
            return;
        }

        onTouch?.Invoke(this);
    }
    #endregion


}
