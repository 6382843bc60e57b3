using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger collider that keeps the colliders currently inside it. The chest objects read objects
/// to push each other apart with Physics.ComputePenetration.
/// </summary>
[RequireComponent(typeof(Collider))]
public class PhysicsSensor : MonoBehaviour
{
    public HashSet<Collider> objects = new HashSet<Collider>();

    void OnTriggerEnter(Collider other)
    {
        objects.Add(other);
    }

    void OnTriggerExit(Collider other)
    {
        objects.Remove(other);
    }

    /// <summary>
    /// A destroyed or disabled collider sends no exit, so it is dropped here.
    /// </summary>
    void FixedUpdate()
    {
        objects.RemoveWhere(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy);
    }
}
