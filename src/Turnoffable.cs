/*
 * Base component whose TurnOff does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class Turnoffable : MonoBehaviour {

    public virtual void TurnOff() {

    }
}
