/*
 * Declares an empty class with no members and no base type.
 */
using UnityEngine;

public class DragDynamicBase
{
}
