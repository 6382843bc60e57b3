/*
 * Runs one step ("dynamic") of a challenge. Subclasses implement Init and GetTotalOptions and
 * report results through onRightOption, onWrongOption and onFinish, which DynamicChallenge assigns
 * before calling Init. The asset helpers return ABManager bundle assets whenever an ABManager
 * instance exists. Otherwise they fall back through Resources paths under the parent challenge's
 * slug. The instruction clip is looked up once through the shared vfs, cached in instructionClip,
 * and played with its text shown in the companion message.
 */
using System.Collections;
using UnityEngine;

public abstract class ChallengeDynamic : TesteableComponent
{
    /// <summary>
    /// Assigned by DynamicChallenge.NewDynamic before Init and invoked with null checks, so a
    /// dynamic still runs when none is set.
    /// </summary>
    public System.Action<OptionData> onRightOption;
    public System.Action<OptionData> onWrongOption;
    public System.Action onFinish;

    public AudioSource audioSource;
    /// <summary>
    /// DynamicChallenge copies this flag into its own array in Start, so changing it afterwards
    /// does not move level boundaries.
    /// </summary>
    public bool levelEnd;

    /// <summary>
    /// Set by DynamicChallenge in Start; the parameterless PlayInstruction needs it to load the
    /// instruction clip.
    /// </summary>
    public VFS vfs;

    public string instructionAudioId;
    public string instructionText;

    /// <summary>
    /// Stays null until the parameterless PlayInstruction loads it; CutScene later reads its
    /// length.
    /// </summary>
    protected AudioClip instructionClip;

    public abstract void Init();

    public abstract int GetTotalOptions();

    /// <summary>
    /// Puts the clip on the shared audioSource and waits for its length, so a caller that yields on
    /// the coroutine resumes when the clip ends.
    /// </summary>
    IEnumerator AudioCR(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
        yield return new WaitForSeconds(clip.length);
    }

    /// <summary>
    /// Returns the Coroutine so callers can yield on it, as FinishDynamic does before signalling
    /// the end.
    /// </summary>
    public Coroutine PlayCongrat()
    {
        return StartCoroutine(AudioCR(ChallengeController.instance.GetAudioClipRandomCongratulation(false)));
    }

    public Coroutine PlayTryAgain()
    {
        return StartCoroutine(AudioCR(ChallengeController.instance.GetAudioClipTryAgain()));
    }

    /// <summary>
    /// The order matters: onFinish fires only after the congratulation audio has played, so the
    /// parent advances once the audio is over.
    /// </summary>
    public IEnumerator FinishDynamic()
    {
        yield return PlayCongrat();
        onFinish?.Invoke();
    }

    /// <summary>
    /// Passes control to DynamicChallenge.SendToBack, which undoes this dynamic's bar progress,
    /// moves it later within its level and starts the dynamic now at its index.
    /// </summary>
    public void PushBack()
    {
        GetComponentInParent<DynamicChallenge>().SendToBack();
    }

    /// <summary>
    /// Without bundles, the lookup tries the challenge's Models folder, for example slug "abc" and
    /// id "cat" give "AssetBundle/Challenges/abc/Models/cat", and then the experience prefab with
    /// that id.
    /// </summary>
    public GameObject GetModel(string id)
    {
        var dynamic = GetComponentInParent<DynamicChallenge>();
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<GameObject>("/" + id);
        }
        GameObject model = Resources.Load<GameObject>("AssetBundle/Challenges/" + dynamic.slug + "/Models/" + id);
        if (model == null)
        {
            model = Experience.GetExperiencePrefab(id);
        }
        return model;
    }

    public Sprite GetSprite(string id)
    {
        DynamicChallenge dynamic = GetComponentInParent<DynamicChallenge>();
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<Sprite>("/" + id);
        }
        Sprite sprite;
        // Ids with the "sticker_" prefix come from the Stickers folder and others from experience
        // card sprites; either miss then falls back to the challenge's Sprites folder.
        if (id.StartsWith("sticker_"))
        {
            sprite = Resources.Load<Sprite>("AssetBundle/Stickers/" + id);
        }
        else
        {
            sprite = Experience.GetExperienceCardSprite(id);
        }
        if (sprite == null)
        {
            sprite = Resources.Load<Sprite>("AssetBundle/Challenges/" + dynamic.slug + "/Sprites/" + id);
        }
        return sprite;
    }

    /// <summary>
    /// Returns null when GetSprite finds no sprite.
    /// </summary>
    public Texture2D GetSpriteTexture(string id)
    {
        Sprite sprite = GetSprite(id);
        if (sprite)
        {
            return sprite.texture;
        }

        return null;
    }

    public AudioClip GetAudioClip(string id)
    {
        DynamicChallenge dynamic = GetComponentInParent<DynamicChallenge>();
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<AudioClip>("/" + id);
        }
        string lang = DataController.lang.ToString();
        // An id containing "/" carries its language: "en/cat" gives lang "en" and id "cat",
        // because characters 0–1 are taken as the code and character 3 onward as the id.
        if (id.Contains("/"))
        {
            lang = id.Substring(0, 2);
            id = id.Substring(3);
        }
        // The lookup tries the experience name audio in that language, then the challenge's
        // language subfolder, then the challenge root.
        AudioClip clip = Experience.GetExperienceNameAudio(id, lang);
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>("AssetBundle/Challenges/" + dynamic.slug + "/" + lang + "/" + id);
        }
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>("AssetBundle/Challenges/" + dynamic.slug + "/" + id);
        }
        return clip;
    }

    /// <summary>
    /// Sound effects skip the language and experience lookups and come straight from the challenge
    /// folder.
    /// </summary>
    public AudioClip GetAudioEffect(string id)
    {
        DynamicChallenge dynamic = GetComponentInParent<DynamicChallenge>();
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<AudioClip>("/" + id);
        }
        return Resources.Load<AudioClip>("AssetBundle/Challenges/" + dynamic.slug + "/" + id);
    }

    public void PlayInstruction(Speak speak = null)
    {
        // The clip is loaded once and cached; the text is fetched from the activity texts only
        // when instructionText is empty.
        if (!instructionClip)
        {
            instructionClip = vfs.Get<AudioClip>(instructionAudioId, true);
            if (instructionText == "")
            {
                instructionText = DataController.instance.GetTextActivities(instructionAudioId);
            }
        }
        // audioSource.clip is set even when speak plays the clip, because the subtext overload
        // reads its length to delay the follow-up clip.
        audioSource.clip = instructionClip;
        if (speak)
        {
            speak.PlayVoiceSeq(new VoiceSeq(instructionClip), false);
        }
        else
        {
            audioSource.Play();
        }
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
    }

    /// <summary>
    /// The parameters shadow the fields of the same names, so this overload neither caches the clip
    /// nor changes instructionText.
    /// </summary>
    public void PlayInstruction(AudioClip instructionClip, string instructionText, Speak speak = null)
    {
        audioSource.clip = instructionClip;
        if (speak)
        {
            speak.PlayVoiceSeq(new VoiceSeq(instructionClip), false);
        }
        else
        {
            audioSource.Play();
        }
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
    }

    /// <summary>
    /// Plays the cached instruction, then schedules subclip to start after the instruction's
    /// length. The message gets a trailing period unless one is already there: "Find the cat"
    /// becomes "… Find the cat.".
    /// </summary>
    public void PlayInstruction(string subtext, AudioSource subclip)
    {
        PlayInstruction(null);
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText + " " + (subtext.EndsWith(".") ? subtext : subtext + "."));
        subclip.PlayDelayed(audioSource.clip.length);
    }

    /// <summary>
    /// DynamicChallenge.NewDynamic calls this before deactivating the dynamic; the default does
    /// nothing.
    /// </summary>
    public virtual void Cleanup()
    {

    }
}
