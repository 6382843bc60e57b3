/*
 * Sets this letter up as "O" and registers its 3D text. For "organ", it reuses or adds
 * Organ_Experience, calls IncrementYPosition with 0.8, moves the generator's text, and adds only a
 * character. For "jaguar", it adds both character and environment without any shift.
 */
using UnityEngine;

public class Letter_O : Letter
{
    Organ_Experience organ;
    Jaguar_Experience jaguar;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "O";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);
        
        string word = this.wordId;
        if (word == "organ")
        {
            organ = this.GetComponent<Organ_Experience>();
            
            if(organ == null)
                organ = this.gameObject.AddComponent<Organ_Experience>();
            IncrementYPosition(0.8f);
            gen.MoveText3D(true);
            gen.AddCharacterExp(organ.GetCharacter());
        }
        else if (word == "jaguar")
        {
            jaguar = this.GetComponent<Jaguar_Experience>();

            if (jaguar == null)
                jaguar = this.gameObject.AddComponent<Jaguar_Experience>();
            gen.AddCharacterExp(jaguar.GetCharacter());
            gen.AddEnvironment(jaguar.GetEnvironment());
        }
    }
}
