/*
 * Plays a button's click sound from the button's own AudioSource if it has one. Otherwise it uses
 * the first source of the UIButtonsSounds on the object named UIButtons, which is looked up once
 * and then kept. If neither exists, nothing plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonSound : MonoBehaviour {

    public int typeButton;
    public UIButtonsSounds UIButtonsSounds;
    /// <summary>
    /// Flipped on every play when typeButton is 0.
    /// </summary>
    bool openButton;

    public void PlaySound() {
        if (UIButtonsSounds == null) {
            AudioSource sound = this.gameObject.GetComponent<AudioSource>();
            if (sound != null) {
                sound.Play();
            } else {
                GameObject buttons = GameObject.Find("UIButtons");
                if (buttons != null) {
                    UIButtonsSounds = buttons.GetComponent<UIButtonsSounds>();
                    PlayFromUIButtonsSounds();
                }
            }
        } else {
            PlayFromUIButtonsSounds();
        }
    }

    void PlayFromUIButtonsSounds() {
        if (typeButton == 0) {
            if (openButton) {
                UIButtonsSounds.sounds[0].Play();
                openButton = false;
            } else {
                UIButtonsSounds.sounds[0].Play();
                openButton = true;
            }
        } else {
            UIButtonsSounds.sounds[0].Play();
        }
    }
}
