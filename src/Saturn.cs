/*
 * Declares a Unity component with no fields or methods, so attaching it to a GameObject adds no
 * behavior.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Saturn : MonoBehaviour {
   
}
