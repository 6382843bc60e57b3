/*
 * Holds the data for one musical instrument and filters a list of instruments by type. The
 * constructor leaves instrumentNameClip null and played false, so callers set these afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MusicalInstrument
{
    public string nameId;
    public AudioClip instrumentNameClip;
    public string animationName;
    public bool specialAnimation;

    public string acchievementId;
    public bool played;

    public MusicalInstrumentType instrumentType;

    public MusicalInstrument(string nameId, string animationName, bool specialAnimation, string acchievementId, MusicalInstrumentType instrumentType)
    {
        this.nameId = nameId;
        this.animationName = animationName;
        this.specialAnimation = specialAnimation;
        this.acchievementId = acchievementId;
        this.instrumentType = instrumentType;
    }

    /// <summary>
    /// Returns a new list in the input's order and leaves the input unchanged; if nothing matches,
    /// the list is empty.
    /// </summary>
    public static List<MusicalInstrument> GetAllByType(List<MusicalInstrument> instruments, MusicalInstrumentType instrumentType)
    {
        List<MusicalInstrument> listByType = new List<MusicalInstrument>();

        listByType.AddRange(instruments.Where(instrument => instrument.instrumentType.Equals(instrumentType)));

        return listByType;
    }
}
