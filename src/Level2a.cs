using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Drives the day-2a scene: a letter is asked for, and the player taps the face of a letter cube
/// (PleIQFCube) that shows it. After each right answer the next letter is asked, and after
/// optionsToAsk of them the next level loads.
/// </summary>
public class Level2a : CLevel
{
    public PleIQFCube[] cubes;
    public int optionsToAsk = 3;
    public float nextOptionDelay = 2f;

    public PleiqMiniCharacter mini;
    public AudioSource question_audio;
    public AudioSource success;
    public AudioSource fail;

    public ActionManager actionManager;
    public LevelManager levelManager;

    [HideInInspector] public bool playing;
    [HideInInspector] public string correctLetter;

    private int asked;

    void Start()
    {
        StartCoroutine(ChallengeController.instance.DisplayBarInStart(1f));

        foreach (var c in cubes)
            c.lev = this;

        SetOption();
    }

    /// <summary>
    /// Asks for the letter of a random face the camera can see now, so the answer is always on
    /// screen.
    /// </summary>
    void SetOption()
    {
        List<PleIQFCube.Face> visible = new List<PleIQFCube.Face>();
        foreach (var c in cubes)
        {
            c.computeVisiblity();
            foreach (var f in c.faces)
                if (f.visible)
                    visible.Add(f);
        }

        if (visible.Count == 0)
            return;

        PleIQFCube.Face face = visible[Random.Range(0, visible.Count)];
        correctLetter = face.word;
        question_audio.clip = GetAudioClip(face.audio, "ALL");
        question_audio.Play();
        playing = true;
    }

    public void CorrectSelected(GameObject cube)
    {
        playing = false;
        success.Play();
        mini.LookTo(cube);
        mini.Congratulations();
        ReportOption(true);
        actionManager.AddTaskCompleted();
        asked++;
    }

    public void IncorrectSelected()
    {
        fail.Play();
        mini.GoSad();
        ReportOption(false);
    }

    /// <summary>
    /// Asks the next letter after nextOptionDelay, or loads the next level once optionsToAsk
    /// letters were found.
    /// </summary>
    public void CallSetOption()
    {
        var seq = new ESequence();
        seq.On(nextOptionDelay, delegate
        {
            if (asked < optionsToAsk)
                SetOption();
            else
                levelManager.LoadNextLevel();
        });
        PlaySequence(seq);
    }

    void ReportOption(bool correct)
    {
        var oi = GetComponent<OptionInfo>();
        if (oi != null)
        {
            oi.optionCorrect = correct;
            oi.ProcessOption(oi);
        }
    }
}
