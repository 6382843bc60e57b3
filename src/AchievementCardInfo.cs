using System.Collections.Generic;
using UnityEngine;
 public partial class AchievementCardInfo
{
    /// <summary>
    /// Static, shared app-wide; null until assigned elsewhere.
    /// </summary>
    public static Dictionary<string, int> totalQuestionsByCard;
    public static List<string> sacFSC;
}
