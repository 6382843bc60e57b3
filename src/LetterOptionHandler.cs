/*
 * Plain data holders that pair a letter with its card options and named card images, a word id
 * with its translation, and a name with a sprite; constructors only store their arguments.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

public class LetterOptionHandler
{
    public string letter;
    public List<CardOptionHandler> cardOptions;
    public List<HandlerCardImage> imagesCards;


    public LetterOptionHandler(string l, List<CardOptionHandler> options, List<HandlerCardImage> imgs)
    {
        this.letter = l;
        // The lists are stored by reference, so later changes to the caller's lists show here.
        this.cardOptions = options;
        this.imagesCards = imgs;
    }
}

public class CardOptionHandler
{
    public string wordId;
    public string wordTranslate;

    /// <summary>
    /// No constructor sets this list, so it stays null until assigned.
    /// </summary>
    public List<Sprite> imagesCards;
    
    public CardOptionHandler(string wi, string wt)
    {
        this.wordId = wi;
        this.wordTranslate = wt;
    }
}

public class HandlerCardImage
{
    public string name;
    public Sprite sprite;


    public HandlerCardImage(string s, Sprite sp)
    {
        this.name = s;
        this.sprite = sp;
    }
}
