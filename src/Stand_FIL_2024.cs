/*
 * Caches its SoundsHandler in Awake so clip lookups work right after AddComponent.
 */
using UnityEngine;

public class Stand_FIL_2024 : Experience
{    
    private void Awake()
    {
        soundsHandler = GetComponent<SoundsHandler>();        
    }
}
