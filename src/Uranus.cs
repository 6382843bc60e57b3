/*
 * An Experience subclass with no members of its own, attached by Uranus_Experience.
 */
using UnityEngine;

public class Uranus : Experience
{
  
}
