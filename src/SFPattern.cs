/*
 * Serializable fill-pattern record: two name strings and a colour set.
 */
using UnityEngine;

[System.Serializable]
public class SFPattern
{
    public string fill_base;
    public string card;
    public Color[] colors;
}
