using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parental gate shown before the parents' area and before approving more play time. It asks a
/// multiplication that a young child cannot solve and spreads the answer and wrong products over
/// the UITestAccessOption grid. Only a 1.5 s hold on the correct option (UITestAccessOption)
/// opens the next window; a wrong touch closes the gate.
/// </summary>
public class UITestAccessMatrix : MonoBehaviour
{
    public Text textQuestion;
    public List<UITestAccessOption> options;

    [Header("AUDIO")]
    public AudioSource audioSource;
    public AudioClip audioCorrect;
    public AudioClip audioWrong;

    private const int MIN_FACTOR = 3;
    private const int MAX_FACTOR = 9;

    /// <summary>
    /// Builds a new question each time the gate opens, so an answer seen before is no use.
    /// </summary>
    public void SetInitialProcess()
    {
        if (options == null || options.Count == 0)
        {
            options = new List<UITestAccessOption>(GetComponentsInChildren<UITestAccessOption>(true));
        }

        int a = Random.Range(MIN_FACTOR, MAX_FACTOR + 1);
        int b = Random.Range(MIN_FACTOR, MAX_FACTOR + 1);
        int answer = a * b;

        if (textQuestion != null)
        {
            textQuestion.text = a + " x " + b + " = ?";
        }

        // Wrong values lie near the answer so they can't be told apart by size alone.
        List<int> wrongValues = new List<int>();
        int tries = 0;
        while (wrongValues.Count < options.Count - 1 && tries < 1000)
        {
            int v = answer + Random.Range(-20, 21);
            if (v > 1 && v < 100 && v != answer && !wrongValues.Contains(v))
            {
                wrongValues.Add(v);
            }
            tries++;
        }

        int correctIndex = Random.Range(0, options.Count);
        int next = 0;
        for (int i = 0; i < options.Count; i++)
        {
            UITestAccessOption option = options[i];
            if (option.matrix == null)
            {
                option.matrix = this;
            }

            option.isCorrect = i == correctIndex;
            option.isReady = true;
            option.textOption.text = (option.isCorrect ? answer : wrongValues[next++]).ToString();
        }
    }

    public void PlayCorrectAudio()
    {
        Play(audioCorrect);
    }

    public void PlayWrongAudio()
    {
        Play(audioWrong);
    }

    private void Play(AudioClip clip)
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        if (audioSource != null && clip != null)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
