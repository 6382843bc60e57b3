/*
 * Answers two lookups for achievement cards: how many questions a card has in the current
 * challenge, and which activity slugs count toward a card. GetTotalQuestions takes the challenge
 * from DataController.nameChallengeAdd or, when that is empty, from
 * ChallengeController.challengePlayed, and keeps the per-card table in the static
 * totalQuestionsByCard, which all callers share. GetIndexSAC is a fixed switch from card slug to a
 * new SACIndex. SACIndex.GetSACByActivity runs that switch backwards by calling GetIndexSAC for
 * each slug in sacFSC, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AchievementCardInfo 
{
    /// <summary>
    /// Values are question counts for one challenge, keyed by the names passed to
    /// GetTotalQuestions. The field is static, so every caller reads and replaces the same table,
    /// and it stays null until the first GetTotalQuestions call.
    /// </summary>
    public static Dictionary<string, int> totalQuestionsByCard;

    /// <summary>
    /// Returns how many questions the named card has in the current challenge, or 0 when the card
    /// is absent from that challenge's table.
    /// </summary>
    public static int GetTotalQuestions(string namecard) 
    {
        // Logged on every call, including calls served from the cached table.
        Debug.Log("<ac> GetTotalQuestions() " + namecard);
        string activity = "";
        // With no added challenge name, the table built for the played challenge is kept and
        // reused on later calls. An added challenge name rebuilds the table on every call.
        if (string.IsNullOrEmpty(DataController.instance.nameChallengeAdd))
        {
            activity = ChallengeController.instance.challengePlayed;
            // Once filled, the cache is not rebuilt if challengePlayed changes later. Setting the
            // field to null forces a rebuild.
            if (totalQuestionsByCard == null)
            {
                totalQuestionsByCard = GetDiccionaryDataByChallenge(activity);
            }
        }
        else
        {
            activity = DataController.instance.nameChallengeAdd;
            totalQuestionsByCard = GetDiccionaryDataByChallenge(activity);
        }
       

        // This throws if GetDiccionaryDataByChallenge returned null.
        if (totalQuestionsByCard.ContainsKey(namecard))
        {
            // Example: if the table holds 5 for a card name, that name returns 5, and any name not
            // in the table falls through to 0. A null namecard makes ContainsKey throw
            // ArgumentNullException, since Dictionary rejects null keys.
            return totalQuestionsByCard[namecard];
        }
        // A card stored with 0 questions also returns 0, so callers cannot tell it from an absent
        // card.
        return 0;
    }

    /// <summary>
    /// Maps an achievement card slug to the activity slugs it covers. Unknown slugs return null, so
    /// callers must check for null.
    /// </summary>
    public static SACIndex GetIndexSAC(string s)
    {
        // Matching is exact and ordinal, so "sac_ring" or " SAC_RING" reaches default. A null s
        // also reaches default, because a string switch matches null to no case here.
        switch (s)
        {
            case "SAC_SS1":
                // Every call builds a new SACIndex and list, so a caller may change the returned
                // list without affecting what later calls return.
                return new SACIndex(s, new List<string>()
            {
                "LIN_MAT_Count_Syllables_Filling_1",
                "LIN_VIS_Coloring_Syllables_1",
                "LIN_MAT_Count_Syllables_1",
                "LIN_MAT_Count_Syllables_2"
            });
            case "SAC_SS2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_MAT_Count_Syllables_Filling_2",
                "LIN_MAT_Syllable_Kitchen_1",
                "LIN_MAT_Count_Syllables_3",
                "LIN_VIS_Coloring_Syllables_2"
            });
            case "SAC_SS3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Coloring_Syllables_3"
            });
            case "SAC_SI1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Initial_Syllable_1"
            });
            case "SAC_SI2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Initial_Syllable_2"
            });
            case "SAC_SI3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Memorice_Initial_Syllable_1",
                "LIN_VIS_Form_New_Words_1"
            });
            case "SAC_SF1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Final_Syllable_1"
            });
            case "SAC_SF2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Capture_Final_Syllable_1"
            });
            case "SAC_SF3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Same_Final_Syllable_1"
            });
            case "SAC_SM1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Medial_Syllable_1"
            });
            case "SAC_SM2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Medial_Syllable_2"
            });
            case "SAC_SM3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Syllable_Medial_Relation_1"
            });
            case "SAC_MS1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Manipulation_Sylabic_1"
            });
            case "SAC_MS2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Objects_Syllables_1",
                "LIN_VIS_Objects_Syllables_2"
            });
            case "SAC_MS3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Objects_Syllables_3",
                "LIN_VIS_Manipulation_Sylabic_2"
            });
            case "SAC_SIV1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_KIN_Vocal_Initial_1",
                "LIN_VIS_Vowel_Initial_Relation_1"
            });
            case "SAC_SIV2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_KIN_Vocal_Initial_2",
                "LIN_VIS_Vowel_Initial_Relation_2"
            });
            case "SAC_SIV3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Capture_Final_Syllable_2"
            });
            case "SAC_SFV1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vowel_Final_Relation_1",
                "LIN_VIS_Vowel_Sequence_Cards_1"
            });
            case "SAC_SFV2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Coloring_Final_Syllable_1"
            });
            case "SAC_SV1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vowel_Sequence_1"
            });
            case "SAC_SV2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vowel_Sequence_Cards_2"
            });
            case "SAC_SV3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vocal_Medial_Final_Filling_1",
                "LIN_VIS_Vowel_Sequence_Cards_3"
            });
            case "SAC_SIC1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Coloring_Consonantal_1"
            });
            case "SAC_SIC2":
                // SAC_SIC2 covers all three grid activities, while SAC_SFC2 and SAC_SMC2 each hold
                // only the final or the medial one.
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Grid_Initial_Consonantal_1",
                "LIN_VIS_Grid_Final_Consonantal_1",
                "LIN_VIS_Grid_Medial_Consonantal_1"
            });
            case "SAC_SIC3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Sound_Consonantal_Cards_1",
                "LIN_VIS_Initial_Consonant_Timer_1"
            });
            // The final grid activity here is also in SAC_SIC2. Neither card is in sacFSC, so its
            // reverse lookup gives "NOT_FOUND".
            case "SAC_SFC2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Grid_Final_Consonantal_1"
            });
            case "SAC_SFC3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Final_Consonant_Sound_1"
            });

            case "SAC_SMC2":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Grid_Medial_Consonantal_1"
            });
            case "SAC_SMC3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Consonant_Sequence_Cards_1"
            });

            // Same single activity as the first entry of SAC_SIC3.
            case "SAC_SSO3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Sound_Consonantal_Cards_1"
            });
            case "SAC_MF3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Phonemic_Synthesis_1",
                "LIN_VIS_Manipulation_Integration_Syllabic_1"
            });
            case "SAC_IF3":
                // The trailing comma after the last slug, here and in later lists, is legal in a
                // collection initializer and adds no empty entry, so this list has two items.
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Integration_Syllables_Space_1",
                "LIN_VIS_Build_Words_Syllables_1",
            });
            // Shares LIN_VIS_Manipulation_Integration_Syllabic_1 with SAC_MF3, so that activity
            // counts toward both cards.
            case "SAC_SFO3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Manipulation_Integration_Syllabic_1",
                "LIN_VIS_Phonemic_Analysis_1",
                "LIN_VIS_Phonemic_Synthesis_Cards_1",
                "LIN_VIS_Phonemic_Integration_2"
            });
            case "SAC_AF3":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Information_Integration_Cards_1",
            });
            // Several cards share an activity: Grid_Final_Consonantal_1 sits in both SAC_SIC2 and
            // SAC_SFC2, and Initial_Syllable_1 in SAC_SI1 and SAC_INIS1. A reverse lookup finds
            // only one of them.
            case "SAC_FSC01":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Stories_FSC_1",
            });
            case "SAC_FRP1":
                return new SACIndex(s, new List<string>()
            {
                "VIS_KIN_1_Free_Painting"
            });
            case "SAC_IICA":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Information_Integration_Cards_FSC_MX",
            });

            // Same activity as the first one in SAC_SI3. Only SAC_MEIS is in sacFSC, so
            // GetSACByActivity("LIN_VIS_Memorice_Initial_Syllable_1") gives "SAC_MEIS" and never
            // "SAC_SI3".
            case "SAC_MEIS":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Memorice_Initial_Syllable_1",
            });
            case "SAC_RING":
                return new SACIndex(s, new List<string>()
            {
                "MAT_VIS_1_Rings"
            });
            case "SAC_DWSL":
                return new SACIndex(s, new List<string>()
            {
                "LIN_KIN_Discover_Words_Start_Letter_8"
            });
            // LIN_VIS_Vocal_Medial_Final_Filling_1 is also in SAC_SV3, but the reverse lookup
            // gives SAC_VMFF, the card that is in sacFSC.
            case "SAC_VMFF":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vocal_Medial_Final_Filling_1"
            });
            case "SAC_SUMS3":
                return new SACIndex(s, new List<string>()
            {
                "MAT_VIS_3_Sum_Sets"
            });
            case "SAC_3DCZ":
                return new SACIndex(s, new List<string>()
            {
                "VIS_NAT_3D_Coloring_Zeppelin"
            });
            case "SAC_SWFS1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_2_Space_Words_FSC_1"
            });
            case "SAC_REOC1":
                return new SACIndex(s, new List<string>()
            {
                "NAT_KIN_Recycle_Ocean_1"
            });
            case "SAC_ECOSY":
                return new SACIndex(s, new List<string>()
            {
                "NAT_VIS_1_Ecosystem"
            });
            case "SAC_RECY":
                return new SACIndex(s, new List<string>()
            {
                "NAT_KIN_1_Recycle"
            });
            case "SAC_FSC02":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Stories_FSC_2"
            });
            case "SAC_COLS4":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Coloring_Syllables_4"
            });
            case "SAC_DOBL1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Dobble_1"
            });
            case "SAC_FSC03":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Stories_FSC_3"
            });
            // SAC_INIS1 is in sacFSC and SAC_SI1 is not, so the reverse lookup of
            // LIN_VIS_Initial_Syllable_1 gives SAC_INIS1.
            case "SAC_INIS1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Initial_Syllable_1"
            });
            case "SAC_PART1":
                return new SACIndex(s, new List<string>()
            {
                "KIN_VIS_Pattern_Trace_1"
            });
            case "SAC_POSO1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Position_Objects_1"
            });
            case "SAC_VPN1":
                return new SACIndex(s, new List<string>()
            {
                "INTER_VIS_Values_Positive_Negative_1"
            });
            case "SAC_IDNP1":
                return new SACIndex(s, new List<string>()
            {
                "VIS_KIN_Identify_Patterns_1"
            });
            case "SAC_EMOM1":
                return new SACIndex(s, new List<string>()
            {
                "INTRA_VIS_Emotion_Machine_1"
            });
            case "SAC_ANIM":
                return new SACIndex(s, new List<string>()
            {
                "MAT_NAT_1_Animals"
            });
            // LIN_VIS_Vowel_Sequence_Cards_1 is also the second activity of SAC_SFV1. The reverse
            // lookup gives SAC_SEQC1, the last entry of sacFSC, because SAC_SFV1 is not searched.
            case "SAC_SEQC1":
                return new SACIndex(s, new List<string>()
            {
                "LIN_VIS_Vowel_Sequence_Cards_1"
            });
            default:
                return null;
        }
    }

    /// <summary>
    /// This is the only set of cards that GetSACByActivity searches, in this order. A card that
    /// GetIndexSAC knows but that is missing here is never returned by the reverse lookup.
    /// </summary>
    public static List<string> sacFSC = new List<string>()
    {
        "SAC_ECOSY",
        "SAC_REOC1",
        "SAC_SWFS1",
        "SAC_FSC01",
        "SAC_FRP1",
        "SAC_IICA",
        "SAC_MEIS",
        "SAC_RING",
        "SAC_DWSL",
        "SAC_VMFF",
        "SAC_SUMS3",
        "SAC_3DCZ",
        "SAC_RECY",
        "SAC_EMOM1",
        "SAC_FSC02",
        "SAC_COLS4",
        "SAC_DOBL1",
        "SAC_FSC03",
        "SAC_INIS1",
        "SAC_PART1",
        "SAC_POSO1",
        "SAC_VPN1",
        "SAC_IDNP1",
        "SAC_ANIM",
        "SAC_SEQC1"
    };

}

/// <summary>
/// Pairs a card slug with the activity slugs that count toward it.
/// </summary>
public class SACIndex
{
    /// <summary>
    /// The card slug that GetIndexSAC matched; GetSACByActivity returns it on a hit.
    /// </summary>
    public string slug;
    /// <summary>
    /// Null when the constructor gets no list. Every SACIndex from GetIndexSAC has a list of at
    /// least one slug, and GetSACByActivity relies on that when it loops over the list.
    /// </summary>
    public List<string> challenges;
    /// <summary>
    /// Scratch field used by GetSACByActivity. It holds the last card inspected, so calling it from
    /// two places at once is not isolated.
    /// </summary>
    private SACIndex mySACIndex;

    /// <summary>
    /// The list is stored by reference, not copied, so later changes the caller makes to it show
    /// through challenges.
    /// </summary>
    public SACIndex(string slug, List<string> list = null)
    {
        this.slug = slug;
        this.challenges = list;
    }

    /// <summary>
    /// Reverse lookup from an activity to the first card in sacFSC that lists it, for example
    /// "NAT_KIN_1_Recycle" gives "SAC_RECY". Returns "NOT_FOUND" on no match. This instance's own
    /// slug and challenges are not used.
    /// </summary>
    public string GetSACByActivity(string slug)
    {
        // The first card in sacFSC order whose list holds the activity wins. An activity listed
        // only by cards outside sacFSC, such as LIN_VIS_Coloring_Syllables_1 in SAC_SS1, gives
        // "NOT_FOUND".
        foreach (string sacSlug in AchievementCardInfo.sacFSC)
        {
            // A fresh SACIndex is built on each pass, so a miss builds one for each of the 25
            // sacFSC slugs before returning.
            mySACIndex = AchievementCardInfo.GetIndexSAC(sacSlug);
            // Every slug now in sacFSC has a case in GetIndexSAC, so this check only skips slugs
            // that are added to sacFSC without a case.
            if (mySACIndex != null)
            {
                foreach (string ch in mySACIndex.challenges)
                {
                    // == compares ordinally and is case-sensitive. A null slug equals no entry, so
                    // the search ends in "NOT_FOUND".
                    if (ch == slug)
                    {
                        return mySACIndex.slug;
                    }
                }
            }
        }
        // The result is a sentinel string, not null, so callers must compare it with "NOT_FOUND".
        // No card slug in GetIndexSAC has this value.
        return "NOT_FOUND";
    }
}
