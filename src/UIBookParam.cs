/*
 * Serializable data: a book slug with two entry lists, progressCS and progressCF, each entry
 * holding a slug, title, color and logo sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[Serializable]
public class BookJCS
{
    public string slug;
    public List<ACJCS> progressCS;
    public List<ACJCS> progressCF;
}

[Serializable]
public class ACJCS
{
    public string slug;
    public string title;
    public Color color;
    public Sprite logo;
}
