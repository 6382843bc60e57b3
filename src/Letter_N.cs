/*
 * Sets this letter up as "N" and registers its 3D text. For the word "nest", it reuses or adds
 * Nest_Experience and passes its character and environment to the generator.
 */
using UnityEngine;

public class Letter_N : Letter
{
    Nest_Experience nest;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "N";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);

        if (this.wordId == "nest")
        {
            nest = this.GetComponent<Nest_Experience>();
            if (nest == null)
                nest = this.gameObject.AddComponent<Nest_Experience>();
            gen.AddCharacterExp(nest.GetCharacter());
            gen.AddEnvironment(nest.GetEnvironment());
        }
    }

}
