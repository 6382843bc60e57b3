/*
 * Checks whether a dragged object is one of the accepted answers. On a match, ConvertToOption
 * copies its image and text onto this object, sets the animator's "convert" flag, plays the
 * attached sound and blends the background toward the answer button's normal colour. Every
 * DragUIButton then gets DestroyButton with that object, and eventsOnAnswerSelected fires after
 * delayForAnswerSelectedEvent. Otherwise eventsOnWrongAnswer fires at once. OnEnable resets the
 * background to white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ValidateDraggedAnswer : MonoBehaviour
{
    public ActionManager actionManager;

    public GameObject[] answersWithFlow;

    public DragUIButton[] allAnswerOptions;

    private Image _image;

    public float changeColorTime = 1f;

    private Animator _animator;

    private float _initChangeColorTime;

    public UnityEvent eventsOnAnswerSelected;

    public float delayForAnswerSelectedEvent;

    public UnityEvent eventsOnWrongAnswer;

    private AudioSource _audioSource;

    public Text answerText;

    void Start()
    {
        _image = GetComponent<Image>();
        _animator = GetComponent<Animator>();
        _initChangeColorTime = changeColorTime;
        _audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Returns true only when o is the same object as an entry in answersWithFlow.
    /// </summary>
    public bool ValidateAnswer(GameObject o)
    {
        for (int i = 0; i < answersWithFlow.Length; i++)
            if (o == answersWithFlow[i])
            {
                CorrectAnswer(o);
                return true;
            }

        WrongAnswer();
        return false;
    }

    private void CorrectAnswer(GameObject o)
    {
        ConvertToOption(o);

        for (int i = 0; i < allAnswerOptions.Length; i++)
        {
            allAnswerOptions[i].DestroyButton(o);
        }
        StartCoroutine(callEventOnAnswerSelected());
    }

    private void WrongAnswer()
    {
        eventsOnWrongAnswer.Invoke();
    }

    public void ConvertToOption(GameObject o)
    {
        // The colour comes from the answer's Button, so o must have one. The sprite comes from o's
        // child "Image" and goes to this object's child "OptionImage".
        Color color = o.GetComponent<Button>().colors.normalColor;

        Transform answerImageTranform = o.transform.Find("Image");
        if (answerImageTranform != null)
        {
            Sprite answerSprite = answerImageTranform.GetComponent<Image>().sprite;
            this.gameObject.transform.Find("OptionImage").GetComponent<Image>().sprite = answerSprite;
        }
        if (answerText != null)
        {
            Transform answerTextTranform = o.transform.Find("Text");
            if (answerTextTranform != null)
            {
                string answerName = answerTextTranform.GetComponent<Text>().text;

                answerText.text = answerName;
            }
        }

        _animator.SetBool("convert", true);

        if (_audioSource != null)
        {
            _audioSource.Play();
        }

        StartCoroutine(InterpolateBGColor(color));
    }

    /// <summary>
    /// The blend factor is the elapsed time, initial minus remaining changeColorTime. With
    /// changeColorTime 1, after 0.25 s each frame closes a quarter of the remaining gap; at 1 s the
    /// factor reaches 1 and the loop ends. Alpha is not compared.
    /// </summary>
    IEnumerator InterpolateBGColor(Color c)
    {
        while (_image.color.r != c.r || _image.color.g != c.g || _image.color.b != c.b)
        {
            changeColorTime = changeColorTime > 0 ? changeColorTime - Time.deltaTime : 0;

            _image.color = Color.Lerp(_image.color, c, _initChangeColorTime - changeColorTime);
            yield return null;
        }
    }

    IEnumerator callEventOnAnswerSelected()
    {
        yield return new WaitForSeconds(delayForAnswerSelectedEvent);
        eventsOnAnswerSelected.Invoke();
    }

    void OnEnable()
    {
        if (_image)
            _image.color = Color.white;
    }
}
