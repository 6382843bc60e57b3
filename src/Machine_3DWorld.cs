/*
 * Builds each round's 3D scene from the challenge's current words. NewGame puts the claw into
 * Loading, removes active boxes and characters, and creates one coloured box per distinct
 * non-empty group. It then starts CreateChars, which spawns one character per word at staggered x
 * offsets and finally calls m_claw.Init to hand control to the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Machine_3DWorld : MonoBehaviour
{

    public Machine_Claw m_claw;

    public GameObject m_char;
    public GameObject m_box;
 
    public Transform boxesContainer;
    public Transform charsContainer;
    public Transform charSpawnPos;
    public Color32[] boxColors;

    public List<Machine_Box> boxes = new List<Machine_Box>();

    /// <summary>
    /// Cached in Awake; this works because the challenge sets its instance before instantiating
    /// this prefab.
    /// </summary>
    private Challenge_LIN_KIN_Machine_Words_1 mainScript;
    private float p;

    private void Awake()
    {
        mainScript = Challenge_LIN_KIN_Machine_Words_1.instance;
    }

    public void NewGame()
    {
        m_claw.clawStatus = Machine_Claw.ClawStatus.Loading;

        boxes = new List<Machine_Box>();

        // Only active children are destroyed; inactive children under the container are kept.
        foreach (Transform t in boxesContainer)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        List<string> usedBoxes = new List<string>();

        foreach (Challenge_LIN_KIN_Machine_Words_1.MachineClawWord word in mainScript.current) {
            // Skips distractors and duplicate groups, so level 1 yields one "tr" box and level 3
            // yields "tr" and "tl" boxes.
            if (word.group != "" && !usedBoxes.Contains(word.group))
            {

                usedBoxes.Add(word.group);

            }
        }

        foreach (string ub in usedBoxes)
        {

            Machine_Box machine_Box = Instantiate(m_box, boxesContainer).GetComponent<Machine_Box>();
            // "tr" boxes take the first colour and any other group takes the second.
            machine_Box.Set(ub, boxColors[ub == "tr" ? 0 : 1]);
            boxes.Add(machine_Box);
        }


        foreach (Transform t in charsContainer)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        StartCoroutine(CreateChars());


    }

    IEnumerator CreateChars()
    {
        foreach (Challenge_LIN_KIN_Machine_Words_1.MachineClawWord word in mainScript.current)
        {

            Machine_Char machine_Char = Instantiate(m_char, charsContainer).GetComponent<Machine_Char>();
            float minX = charSpawnPos.position.x;

            // p persists across words and rounds and cycles 0, 0.25, 0.5, 0.75, then back to 0,
            // since 0.75 is not below 0.6.
            Vector3 r = new Vector3(minX + p, charSpawnPos.position.y, charSpawnPos.position.z);

            machine_Char.Set(word.id, word.word, word.group, r, mainScript.GetCharacterImage(), charsContainer);
            Challenge_LIN_KIN_Machine_Words_1.instance.PlayMonsterSoundHappy();

            yield return new WaitForSeconds(0.4f);

            if (p < 0.6f)
            {
                p += 0.25f;
            }
            else
            {
                p = 0;
            }
        }

        // The claw enters Moving only after every character has spawned, 0.4 s apart.
        m_claw.Init();
    }

}
