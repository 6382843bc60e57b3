/*
 * Sets this letter up as "Ñ" and registers its 3D text. For "nnandu", it adds an NNandu_Experience
 * on every call, without checking for an existing one.
 */
using UnityEngine;

public class Letter_NN : Letter
{
    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "Ñ";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);

        if (this.wordId == "nnandu")
        {
            NNandu_Experience nnandu = this.gameObject.AddComponent<NNandu_Experience>();
            gen.AddCharacterExp(nnandu.GetCharacter());
            gen.AddEnvironment(nnandu.GetEnvironment());
        }
    }

}
