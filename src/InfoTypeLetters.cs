/*
 * Pairs a letter-experience type with its string of letters.
 */
using UnityEngine;

public class InfoTypeLetters  {
    public TYPE_LETTER_EXP typeLetter;
    public string letters;

    public InfoTypeLetters(TYPE_LETTER_EXP t, string l) {
        typeLetter = t; letters = l;
    }
}
