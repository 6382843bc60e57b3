/*
 * Declares an Experience subclass with no members of its own.
 */
using UnityEngine;

public class Nest : Experience
{

}
