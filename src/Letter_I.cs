/*
 * Sets this letter up as "I" and registers its 3D text. For the word "island", it reuses or adds
 * Island_Experience, calls IncrementYPosition with 0.5, moves the generator's text, and adds the
 * island character and environment.
 */
using UnityEngine;

public class Letter_I : Letter
{
    Island_Experience island;

    public void Create(WelveLorGeneration gen, bool wc = true, bool fl = true, bool onlySound = false)
    {
        cha = "I";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
        gen.AddText3D(this.gameObject, cha, sub, wc, fl, onlySound, this);

        if (this.wordId == "island")
        {
            island = this.GetComponent<Island_Experience>();
            if (island == null)
                island = this.gameObject.AddComponent<Island_Experience>();
            IncrementYPosition(0.5f);
            gen.MoveText3D(true);
            gen.AddCharacterExp(island.GetCharacter());
            gen.AddEnvironment(island.GetEnvironment());
        }
    }
}
