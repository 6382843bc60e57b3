/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;
public class Bee_Flower_Honey_VAL1 : MonoBehaviour
{
}
