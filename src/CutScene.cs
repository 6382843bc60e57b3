/*
 * Plays its instruction, through speak when set, and fires onFinish one second after the
 * instruction clip's length; it reports no options.
 */
using System.Collections;
using UnityEngine;

public class CutScene : ChallengeDynamic
{
    public Speak speak;

    public override int GetTotalOptions()
    {
        return 0;
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(instructionClip.length + 1);
        onFinish?.Invoke();
    }

    public override void Init()
    {
        PlayInstruction(speak);

        StartCoroutine(End());
    }
}
