/*
 * Tints the avatar background of a profile field with the PleIQColor that WelveLorInfo returns for
 * a given name, and keeps that color in color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAvatarProfileField : MonoBehaviour {

    [Header("COLOR")]
    public GameObject backgroundColor;
    public PleIQColor color;

    public void SetAvatarColorBackground(string name) {
        PleIQColor color = WelveLorInfo.GetWelveLorColorAvatar(name);
       this.color = color;
       backgroundColor.GetComponent<Image>().color = color.color;
    }
 }
