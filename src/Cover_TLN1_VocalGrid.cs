/*
 * Backs one vowel card on the grid: Touch speaks the card's letter, and SetActive or SetIdle swap
 * the card and letter colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover_TLN1_VocalGrid : MonoBehaviour
{

    public string letter;
    public AudioSource audio;

    [Header("COLOR")]
    public Color colorCardIdle;
    public Color colorLetterIdle;
    public Color colorCardActive;
    public Color colorLetterActive;

    [Header("IMAGES")]
    public Image imgLetter;
    public Image imgCard;

    public void Touch()
    {
        if (audio != null) {
            LoadClip ();
            audio.Play();
        }
    }

    void LoadClip()
    {
        // The teacher clip for the upper-cased letter is loaded only while no clip is assigned, so
        // later touches reuse it.
        if (audio.clip == null) {
            audio.clip = new Experience ().GetAudioClipTeacherLetter (letter.ToUpper ());
            if (audio.clip == null) {
                Debug.LogError ("<cover> - NULL for: " + letter);
            }
        }
    }

    public void SetActive()
    {
        imgCard.color = colorCardActive;
        imgLetter.color = colorLetterActive;
    }

    public void SetIdle()
    {
        imgCard.color = colorCardIdle;
        imgLetter.color = colorLetterIdle;
    }

}
