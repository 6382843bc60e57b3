using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 414, 219, 168

/// <summary>
/// Script to use in order to detect player collision type. 
/// It supports 3 types: OnTriggerEnter, OnTriggerStay, OnTriggerExit.
/// </summary>
public class ActionOnTrigger : MonoBehaviour
{
    public Action<GameObject> actionOnTriggerEnter;
    public Action<GameObject> actionOnTriggerStay;
    public Action<GameObject> actionOnTriggerExit;

    public bool canRepeatTriggerEnterGameobject = false;

    [Header("Tag Validation")]
    public bool validateByTag = false;
    public string tag;

    /// <summary>
    /// Instance IDs of bodies already seen; with repeats disallowed, any body only passes
    /// enter validation once until Reset.
    /// </summary>
    private List<int> enteredGameobjects = new List<int>();

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders with a Rigidbody count, and the Rigidbody's object is what gets reported.
        if (other.attachedRigidbody == null) return;
        GameObject attachedRigidbodyGO = other.attachedRigidbody.gameObject;

        if (ValidateTrigger(attachedRigidbodyGO))
        {
            if (actionOnTriggerEnter != null)
                actionOnTriggerEnter(attachedRigidbodyGO);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.attachedRigidbody == null) return;
        GameObject attachedRigidbodyGO = other.attachedRigidbody.gameObject;

        if (ValidateTrigger(attachedRigidbodyGO, false))
        {
            if (actionOnTriggerStay != null)
                actionOnTriggerStay(attachedRigidbodyGO);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody == null) return;
        GameObject attachedRigidbodyGO = other.attachedRigidbody.gameObject;
        if (ValidateTrigger(attachedRigidbodyGO, false))
        {
            if (actionOnTriggerExit != null)
                actionOnTriggerExit(attachedRigidbodyGO);
        }
    }

    /// <summary>
    /// Only Enter checks and fills the list, so without repeats a body that passed on enter still
    /// passes on stay and exit.
    /// </summary>
    bool ValidateTrigger(GameObject attachedRigidbodyGO, bool onEnter = true) {
        bool isValidTrigger = true;

        if (canRepeatTriggerEnterGameobject == false && onEnter)
        {
            if (enteredGameobjects.Contains(attachedRigidbodyGO.GetInstanceID()))
            {
                isValidTrigger = false;
            }
            else
            {
                // The ID is added before the tag check, so a wrong-tag body is also remembered and
                // rejected afterwards.
                enteredGameobjects.Add(attachedRigidbodyGO.GetInstanceID());
            }
        }

        if (validateByTag)
        {
            if (!attachedRigidbodyGO.CompareTag(tag))
            {
                isValidTrigger = false;
            }
        }

        return isValidTrigger;
    }

    public void Reset()
    {
        enteredGameobjects.Clear();
    }
}
