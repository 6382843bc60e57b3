/*
 * Implements sentence completion on a set of DragTasks. Each task takes an option whose text holds
 * a "<word>" placeholder. Mess runs on its sources, which are then filled with the option's words
 * in order, so whichever source lands first carries words[0], the correct answer. Dropping that
 * source counts as right, finalises the sentence and hides the task's sources; once every task is
 * done, FinishDynamic plays congratulations and signals the end.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DragTextCompletionOption
{
    [TextArea]
    public string text;
    public Word[] words;

    public string achievementCard;
    public string optionId;

    [System.Serializable]
    public class Word
    {
        public string text;
        [ExperienceAudio()]
        public string audioId;
    }
}

public class DragTextCompletionBank : ChallengeOptionBank<DragTextCompletionOption> { }

public class DragTextCompletionDynamic : ChallengeDynamic
{
    public DragTask[] dragTasks;
    public DragTextCompletionBank[] banks;

    int missingOptions;
    public AudioSource soundRight;
    public AudioSource soundWrong;

    public override int GetTotalOptions()
    {
        return dragTasks.Length;
    }

    public override void Init()
    {
        missingOptions = dragTasks.Length;

        foreach (var dt in dragTasks)
        {
            var options = banks.GetOption();

            dt.sources.Mess();
            // The task needs at least as many sources as the option has words; extra sources keep
            // their previous text and clip.
            for (int i = 0; i < options.words.Length; i++)
            {
                var w = options.words[i];
                var src = dt.sources[i];
                src.GetComponentInChildren<Text>().text = w.text;
                src.GetComponent<AudioSource>().clip = GetAudioClip(w.audioId);
            }

            // With text "The <word> runs" and words[0] "dog", the target shows "The
            // <u><#ffffff>dog</color></u> runs"; after a correct drop the colour tag is removed.
            dt.targets[0].GetComponentInChildren<TMP_Text>().text = options.text.Replace("<word>", "<u><#ffffff>" + options.words[0].text + "</color></u>");
            
            // The handler captures this task's option; correctness means the dropped object is
            // sources[0] after Mess, whatever target it landed on.
            dt.onDrop = (src, dst) =>
            {
                if (src == dt.sources[0])
                {
                    soundRight.Play();
                    dt.targets[0].GetComponentInChildren<TMP_Text>().text = options.text.Replace("<word>", "<u>" + options.words[0].text + "</u>");

                    onRightOption?.Invoke(new OptionData(options.achievementCard, options.optionId));

                    missingOptions--;

                    foreach (var source in dt.sources)
                    {
                        source.SetActive(false);
                    }
                    if (missingOptions == 0)
                    {
                        StartCoroutine(FinishDynamic());
                    }
                }
                else
                {
                    soundWrong.Play();
                    onWrongOption?.Invoke(new OptionData(options.achievementCard, options.optionId));
                }
            };
        }

        // The parameterless overload loads and caches the instruction through vfs.
        PlayInstruction();
    }
}
