using UnityEngine;

/// <summary>
/// Required on the relation challenges' object (Challenge_LIN_KIN_Words_Rhyme_Relation_1). The
/// pointer and line dragging itself is done by RelationActivityChallengeBase, so no member of this
/// component is read.
/// </summary>
public class RelationPointerController : MonoBehaviour
{
}
