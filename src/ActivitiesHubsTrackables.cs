/*
 * Maps AR trackable marker names to hub experience names and reports whether a given trackable
 * belongs to a hub. SetInfoBN3 fills currentInfo with a fixed set of pairs. IsAHubExperience then
 * searches that list and, on a match, stores the pair in pairSelected for later readers, so
 * currentInfo must be filled before it is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivitiesHubsTrackables : MonoBehaviour
{
    public List<PairHubTrackable> currentInfo;

    [HideInInspector]
    public PairHubTrackable pairSelected;

    public void SetInfoBN3()
    {
        Debug.Log("<deeplink> - SetInfoBN3()");
        // Replaces the whole list, dropping any entries set in the inspector or by an earlier
        // call.
        currentInfo = new List<PairHubTrackable>();
        currentInfo.Add(new PairHubTrackable("marker_cat", "PaintingCat"));
        currentInfo.Add(new PairHubTrackable("marker_activity_log_balloons", "Balloons"));
        currentInfo.Add(new PairHubTrackable("marker_activity_inter_help_others", "MagicWords"));
        currentInfo.Add(new PairHubTrackable("marker_dog", "PaintingDog"));
        currentInfo.Add(new PairHubTrackable("marker_activity_nat_recycling", "Recycle"));
        currentInfo.Add(new PairHubTrackable("marker_activity_kin_tracing_shapes_bn3", "TracingShapesBN3"));
        currentInfo.Add(new PairHubTrackable("marker_activity_log_counting", "Counting"));
    }

    public bool IsAHubExperience(string s)
    {
        // The input is lowercased before an exact comparison, so it matches only entries whose
        // nameTrackable is lowercase, as all pairs from SetInfoBN3 are. On no match pairSelected
        // keeps its previous value.
        s = s.ToLower();
        foreach (PairHubTrackable p in currentInfo)
        {
            if (p.nameTrackable == s)
            {
                Debug.Log("<deeplink> - IsAHubExperience() is a Hub Experience: " + s);
                pairSelected = p;
                return true;
            }
        }
        Debug.Log("<deeplink> - IsAHubExperience() is a 3D Experience: " + s);
        return false;
    }
}

public class PairHubTrackable
{
    public string nameTrackable;
    public string nameHub;

    public PairHubTrackable() { }

    public PairHubTrackable(string nt, string nh)
    {
        nameTrackable = nt;
        nameHub = nh;
    }
}
