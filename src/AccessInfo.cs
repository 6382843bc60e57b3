/*
 * Holds the activity catalogue as inspector-set lists, one per content line, and has no methods of
 * its own; each element groups ActivityInfo entries under a type or intelligence slug.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccessInfo : MonoBehaviour
{
    /// <summary>
    /// Calbenix groups carry only a type string, without the dimension and book order that the
    /// CX-style groups hold.
    /// </summary>
    public List<ActivityCalbenixInfo> hubsCalbenix;
    public List<ActivityCalbenixInfo> hubsCalbenixPets;
    /// <summary>
    /// Only hubsPleIQ groups by intelligence; CX lines use ActivitiesCXInfo and Calbenix lines use
    /// ActivityCalbenixInfo.
    /// </summary>
    public List<IntelligenceInfo> hubsPleIQ;
    public List<ActivitiesCXInfo> hubsCX;
    public List<ActivitiesCXInfo> hubsCAL11;
    public List<ActivitiesCXInfo> hubsCAL12;
    public List<ActivitiesCXInfo> hubsCAL20;
    public List<ActivitiesCXInfo> hubsVAL1;
    public List<ActivitiesCXInfo> hubsCALS11;
    public List<ActivitiesCXInfo> hubsCALS12;
    public List<ActivitiesCXInfo> hubsCAL30;
    public List<ActivitiesCXInfo> hubsCAL40;
    public List<ActivitiesCXInfo> hubsTLN3;
    public List<ActivitiesCXInfo> hubsLNN3;
    public List<ActivitiesCXInfo> hubsFSC45;
    public List<ActivitiesCXInfo> hubsFSC56;
    public List<ActivitiesCXInfo> hubsFSC45_T2;
    public List<ActivitiesCXInfo> hubsFSC56_T2;
    public List<ExtraContentInfo> extraContent;
    /// <summary>
    /// The special content lists reuse the CX and Calbenix group types rather than a type of their
    /// own.
    /// </summary>
    public List<ActivitiesCXInfo> specialContentCaligrafia;
    public List<ActivitiesCXInfo> specialContentJCS;
    public List<ActivityCalbenixInfo> specialContentCalbenixPet;
}
