/*
 * Defines serializable option data and banks that hand out their options in rounds. A bank calls
 * Mess on its array on first use and again each time its cursor wraps, so within a round each
 * entry is returned once. The extension methods choose across several banks, optionally skipping
 * options whose exclusion ID is already in a caller-supplied set and adding the chosen ID to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ElementData
{
    [ExperienceAudio(i18 = true)]
    public string audioId;
    public string spriteId;
    public string text;

    /// <summary>
    /// An empty text falls back to the capitalised character name that DataController returns for
    /// audioId.
    /// </summary>
    public string GetText()
    {
        if (text == "")
        {
            return MathUtils.Capitalize(DataController.instance.GetTextNameCharacter(audioId));
        }
        else
        {
            return text;
        }
    }
}

public abstract class ChallengeOptionBankBase : TesteableComponent
{
    public abstract IEnumerable<ElementData> GetOptionsData();

    public bool hasText = true;
}

public class ChallengeOptionBank<T> : ChallengeOptionBankBase where T : class
{
    public T[] options;

    /// <summary>
    /// -1 means no option has been handed out yet, so the first GetOption calls Mess before
    /// reading.
    /// </summary>
    int optionIndex = -1;

    /// <summary>
    /// Returns the entry at the cursor and then advances. With 3 options, calls return indices 0,
    /// 1, 2, then Mess runs and the next call returns the new index 0.
    /// </summary>
    public T GetOption()
    {
        if (optionIndex == -1)
        {
            optionIndex = 0;
            options.Mess();
        }

        var r = options[optionIndex];
        optionIndex++;
        if (optionIndex >= options.Length)
        {
            options.Mess();
            optionIndex = 0;
        }

        return r;
    }

    public override IEnumerable<ElementData> GetOptionsData()
    {
        // Returns an empty array here.
        return new ElementData[0];
    }

    /// <summary>
    /// Makes at most options.Length draws through GetOption, so it moves the shared cursor and can
    /// cross a round boundary. Returns null when no draw matched.
    /// </summary>
    internal T GetOption(System.Predicate<T> predicate)
    {
        for (int i = 0; i < options.Length; i++)
        {
            var o = GetOption();
            if (predicate(o))
            {
                return o;
            }
        }
        return null;
    }
}

public static class ChallengeOptionBankExtensions
{
    /// <summary>
    /// With an exclusion set, options are cast to IExclusionOption to read their IDs, and the
    /// chosen ID is added so later calls skip it. Without a set, a single random bank from
    /// PeekRandom supplies the option.
    /// </summary>
    public static T GetOption<T>(this ChallengeOptionBank<T>[] banks, HashSet<string> excludedOptions = null) where T : class
    {
        if (excludedOptions != null)
        {
            var option = banks.GetOption(o => !excludedOptions.Contains((o as IExclusionOption).GetExclusionId()));
            if (option != null)
            {
                excludedOptions.Add((option as IExclusionOption).GetExclusionId());
            }

            return option;
        }

        return banks.PeekRandom().GetOption();
    }

    public static T GetOption<T>(this ChallengeOptionBank<T>[] banks, System.Predicate<T> predicate) where T : class
    {
        // Mess runs on a copy so the caller's bank order is untouched; banks are then tried in
        // that order until one yields a match.
        var banksQ = banks.ToArray();
        banksQ.Mess();
        foreach (var bank in banksQ)
        {
            var o = bank.GetOption(predicate);
            if (o != null)
            {
                return o;
            }
        }
        return null;
    }
}
