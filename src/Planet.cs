/*
 * Declares Planet as an Experience that has no members of its own.
 */
using UnityEngine;

public class Planet : Experience {
}
