using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Drop zone for UniversalDragNDrop options. When an option is released over its trigger
/// collider, data holds what was dropped and onDrop (set in the inspector) is raised with this
/// trigger.
/// </summary>
public class UniversalTrigger : MonoBehaviour
{
    [Serializable]
    public class TriggerEvent : UnityEvent<UniversalTrigger> { }

    public class DropData
    {
        public GameObject go;
    }

    public TriggerEvent onDrop = new TriggerEvent();

    /// <summary>
    /// What was dropped, while onDrop runs; null otherwise.
    /// </summary>
    [HideInInspector]
    public DropData data;

    public void Drop(GameObject dropped)
    {
        data = new DropData { go = dropped };
        onDrop.Invoke(this);
        data = null;
    }
}
