/*
 * Empty Experience subclass that gives the blouse model the shared Experience behaviour and a type
 * of its own.
 */
using UnityEngine;

public class Blouse : Experience { }
