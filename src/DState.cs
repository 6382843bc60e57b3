/*
 * Base for DDrawer states: parent is the owner, and every lifecycle hook does nothing unless
 * overridden.
 */
using UnityEngine;

public class DState{
    public DDrawer parent;

    public DState(){}
    public virtual void Update() { }
    public virtual void FixedUpdate() { }
    public virtual void Start() { }
    public virtual void End() { }
    public virtual void Pause() { }
    public virtual void Resume() { }
}
