using UnityEngine;

/// <summary>
/// Component of the link prefab that RelationDynamic keeps in hprefab; the relation lines are
/// drawn with linePrefab, so nothing reads this one's members.
/// </summary>
public class GameObjectLink : MonoBehaviour
{
}
