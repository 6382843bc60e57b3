/*
 * Holds the data for one word option in a letter-card challenge: its word, slug, location, 3D
 * object and sound settings, and the letter indices the player has to fill. The constructor uses a
 * given index list as it is. With no list, it scans the word itself, using the static activity
 * slug on Challenge_LIN_VIS_Vowel_Sequence_Cards_1 to choose between vowel and consonant indices.
 * ObjInfo and SoundsObjInfo only store the values they are given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OptionLetterPiece
{
    public string slug;
    public string word;
    public LOCATION_EXP location;
    public ObjInfo obj3D;
    public SoundsObjInfo sounds3D;
    /// <summary>
    /// Letter indices to be filled; in consonant activities these are consonant indices despite the
    /// name.
    /// </summary>
    public List<int> posVowels;

    public bool MoreOfOneVowel(){
        if(posVowels.Count > 1){
            return true;
        }
        return false;
    }

    public OptionLetterPiece(List<int> lp, string w, string s, LOCATION_EXP l, ObjInfo oi, SoundsObjInfo soi)
    {
        word = w;
        slug = s;
        location = l;
        obj3D = oi;
        sounds3D = soi;

        if(lp == null){
            // The static activity slug is read at construction, so it must already be set when
            // options are built.
            if (!Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug.Contains("Consonant")){
                SetVowelsPositions();
            }else{
                SetConsonantsPositions();
            }
        }else{
            posVowels = lp;
        }
    }

    /// <summary>
    /// Example: "lemon" gives [1, 3].
    /// </summary>
    void SetVowelsPositions()
    {
        int countLetters = word.Length;
        posVowels = new List<int>();

        for (int i=0; i<countLetters; i++){
            if(IsAVowel(word[i])){
                posVowels.Add(i);
            }
        }
    }

    /// <summary>
    /// Takes every character IsAVowel rejects, including uppercase vowels, spaces and digits;
    /// "lemon" gives [0, 2, 4].
    /// </summary>
    void SetConsonantsPositions()
    {
        int countLetters = word.Length;
        posVowels = new List<int>();

        for (int i=0; i<countLetters; i++){
            if(!IsAVowel(word[i])){
                posVowels.Add(i);
            }
        }
    }

    /// <summary>
    /// Only lowercase plain and acute-accented vowels match; uppercase letters return false.
    /// </summary>
    bool IsAVowel(char c)
    {
        switch (c)
        {
            case 'á':
            case 'é':
            case 'í':
            case 'ó':
            case 'ú':
            case 'a':
            case 'e':
            case 'i':
            case 'o':
            case 'u':
                return true;
            default:
                return false;
        }
    }
}

public class ObjInfo
{
    public Vector3 sca;
    public Vector3 pos;
    public Vector3 rot;
    public string pathPrefabInApp;
    public int idAnim;

    /// <summary>
    /// A single float gives a uniform scale, so s = 2 becomes (2, 2, 2).
    /// </summary>
    public ObjInfo(float s, Vector3 p, Vector3 r, string pp = "", int a = 1) {
        sca = new Vector3 (s,s,s);
        pos = p;
        rot = r;
        pathPrefabInApp = pp;
        idAnim = a;
    }
}

public class SoundsObjInfo{
    public string path;
    public string soundAnim;
    public List<string> soundsIdle;

    public SoundsObjInfo(string p, string soundAnim, List<string> soundsIdle)
    {
        path = p;
        this.soundAnim = soundAnim;
        this.soundsIdle = soundsIdle;
    }
}
