/*
 * Turns a randomly chosen song text into a queue of hidden 3D note objects and plays one-second
 * slices of an instrument clip when notes are played. Init must run first and only once: it builds
 * the note-to-letter table for the current language, picks the instrument clip, then calls
 * CreateSong to fill finalSongNotes3D in song order. PutANoteAndObstacle then takes those notes
 * one at a time, parents each to a track chunk on a random side and asks RUN_Obstacles for an
 * optional obstacle. PlayNote seeks the clip to the note's offset, counts score and triggers the
 * card and congratulation feedback.
 */
using System.Collections.Generic;
using UnityEngine;

public class RUN_Notes : MonoBehaviour {

    /// <summary>
    /// random is only a request value; Init replaces it with a concrete instrument before the clip
    /// path is built.
    /// </summary>
    public enum INSTRUMENT { random = 0, tube = 1, orchestra = 2, flute = 3, accordeon = 4 }

    public INSTRUMENT instrument;

    public Color emissionColor;

    public AudioSource musicPlayer;

    /// <summary>
    /// Maps a note name from the song file to the letter prefabs spelling it; filled once by Init,
    /// and calling Init again would throw on the duplicate keys.
    /// </summary>
    private Dictionary<string, GameObject[]> lettersNote3D = new Dictionary<string, GameObject[]>();
    public List<Color> colors = new List<Color>();

    public List<TextAsset> playlist = new List<TextAsset>();

    /// <summary>
    /// Built notes in the order of the song lines, consumed front to back by PutANoteAndObstacle.
    /// </summary>
    private List<Transform> finalSongNotes3D = new List<Transform>();

    /// <summary>
    /// Index of the next note in finalSongNotes3D to place; it only grows, so each note is placed
    /// at most once.
    /// </summary>
    private int noteCount;

    public void Init()
    {
        // The Spanish and fallback branches spell solfege names (C as "do", G as "sol"), while
        // English uses one letter per note.
        if (DataController.lang == DataController.LANGUAGE.ES)
        {
            var l1 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_d", true);
            var l2 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_o", true);
            var l3 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_r", true);
            var l4 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_e", true);
            var l5 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_m", true);
            var l6 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_i", true);
            var l7 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_f", true);
            var l8 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_a", true);
            var l9 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_s", true);
            var l10 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_l", true);

            // A "#" line yields a note object with no letters, since its array is empty.
            lettersNote3D.Add("#", new GameObject[] { });
            lettersNote3D.Add("C", new GameObject[] { l1, l2 });
            lettersNote3D.Add("D", new GameObject[] { l3, l4 });
            lettersNote3D.Add("E", new GameObject[] { l5, l6 });
            lettersNote3D.Add("F", new GameObject[] { l7, l8 });
            // The same prefab may appear in several arrays, which is fine because CreateSong
            // instantiates a fresh copy per letter.
            lettersNote3D.Add("G", new GameObject[] { l9, l2, l10 });
            lettersNote3D.Add("A", new GameObject[] { l10, l8 });
            lettersNote3D.Add("B", new GameObject[] { l9, l6 });
        }
        else if (DataController.lang == DataController.LANGUAGE.EN)
        {
            GameObject l1 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_c", true);
            GameObject l2 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_d", true);
            GameObject l3 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_e", true);
            GameObject l4 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_f", true);
            GameObject l5 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_g", true);
            GameObject l6 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_a", true);
            GameObject l7 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_b", true);

            lettersNote3D.Add("#", new GameObject[] { });
            lettersNote3D.Add("C", new GameObject[] { l1 });
            lettersNote3D.Add("D", new GameObject[] { l2 });
            lettersNote3D.Add("E", new GameObject[] { l3 });
            lettersNote3D.Add("F", new GameObject[] { l4 });
            lettersNote3D.Add("G", new GameObject[] { l5 });
            lettersNote3D.Add("A", new GameObject[] { l6 });
            lettersNote3D.Add("B", new GameObject[] { l7 });
        }
        else
        {
            var l1 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_d", true);
            var l2 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_o", true);
            var l3 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_r", true);
            var l4 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_e", true);
            var l5 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_m", true);
            var l6 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_i", true);
            var l7 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_f", true);
            var l8 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_a", true);
            var l9 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_s", true);
            var l10 = Challenge_MUS_VIS_1_Notes_Runner.instance.vfs.Get<GameObject>("Yellow3D/letter_l", true);

            lettersNote3D.Add("#", new GameObject[] { });
            lettersNote3D.Add("C", new GameObject[] { l1, l2 });
            lettersNote3D.Add("D", new GameObject[] { l3, l4 });
            lettersNote3D.Add("E", new GameObject[] { l5, l6 });
            lettersNote3D.Add("F", new GameObject[] { l7, l8 });
            lettersNote3D.Add("G", new GameObject[] { l9, l2, l10 });
            lettersNote3D.Add("A", new GameObject[] { l10, l8 });
            lettersNote3D.Add("B", new GameObject[] { l9, l6 });
        }

        // Random.Range with int bounds excludes the upper bound, so indices 0 to 2 are picked;
        // tube is never chosen at random.
        if (instrument == INSTRUMENT.random)
        {
            INSTRUMENT[] instrumentsToChose = { INSTRUMENT.accordeon, INSTRUMENT.flute, INSTRUMENT.orchestra };
            instrument = instrumentsToChose[Random.Range(0, instrumentsToChose.Length)];
        }

        // The enum's name forms the asset path, for example flute loads "notes/flute".
        string songInstrumentPath = "notes/" + instrument.ToString();
        AudioClip instrumentClip = Challenge_MUS_VIS_1_Notes_Runner.instance.soundsVfs.Get<AudioClip>(songInstrumentPath, true);

        musicPlayer.clip = instrumentClip;

        this.CreateSong();
    }


    private void CreateSong()
    {
        // The first line of the song file is the speed, every later line is one note name. A line
        // that is not a key of lettersNote3D throws here; trailing blank lines are trimmed first.
        string[] songNotes = playlist[Random.Range(0, playlist.Count)].text.TrimEnd().Split("\n"[0]);

        // Counts every line including the speed header, so it always equals the current index into
        // songNotes.
        int nobeIndex = 0;
        foreach (string note in songNotes)
        {
            string noteToPlay = note.Trim();

            if (nobeIndex == 0)
            {
                if (Challenge_MUS_VIS_1_Notes_Runner.instance.useSongSpeed)
                {
                    // int.Parse throws if the header line is not a plain integer, even when
                    // useSongSpeed is false the line is still skipped as a note.
                    Challenge_MUS_VIS_1_Notes_Runner.instance.speed = int.Parse(noteToPlay);
                }

                ++nobeIndex;
            }
            else
            {
                // Empty parent that groups the letters so the whole word moves, collides and
                // toggles as one object.
                GameObject new3DNote = new GameObject();

                GameObject[] letters = lettersNote3D[noteToPlay];
                float xPos = 0;

                int letterIndex = 0;
                // One color is drawn per note, so every letter of a word shares it; colors must
                // hold at least one entry.
                Color color = colors[Random.Range(0, colors.Count)];
                foreach (GameObject l in letters)
                {
                    GameObject letter3D = Instantiate(l);
                    letter3D.transform.SetParent(new3DNote.transform);

                    letter3D.transform.localScale = Vector3.one;
                    letter3D.transform.localRotation = Quaternion.Euler(0f, 180, 0);
                    // Centers the word on the parent: three letters sit at -1, 0 and 1, two at
                    // -0.5 and 0.5, one at 0.
                    xPos = letterIndex - (0.5f * (letters.Length - 1));
                    letter3D.transform.localPosition = new Vector3(xPos, 0f, 0f);
                    MeshRenderer mr = letter3D.GetComponent<MeshRenderer>();
                    mr.material.SetColor("_EmissionColor", emissionColor);
                    mr.material.color = color;
                    mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

                    ++letterIndex;
                }

                new3DNote.AddComponent<BoxCollider>().isTrigger = true;
                // The last song line gets a distinct tag; with a header plus 10 notes, only the
                // note at index 10 is tagged LastNote.
                new3DNote.tag = nobeIndex == songNotes.Length - 1 ? "LastNote" : "Note";
                new3DNote.name = noteToPlay;
                // Hidden until PutANoteAndObstacle places it on a chunk.
                new3DNote.SetActive(false);

                finalSongNotes3D.Add(new3DNote.transform);

                ++nobeIndex;
            }
        }
    }

    /// <summary>
    /// Places the next queued note on the given chunk and possibly one obstacle; once every note
    /// has been placed, further calls do nothing.
    /// </summary>
    public void PutANoteAndObstacle(Transform theParentChunk)
    {
        if (noteCount < finalSongNotes3D.Count)
        {
            // Random.Range(0, 100) yields 0 to 99, so 49 of 100 values give the right side (1) and
            // 51 give the left side (-1).
            int sidedArray = Random.Range(0, 100) > 50 ? 1 : -1;

            // Zero means unset, so only the first placed note records its side.
            if (Challenge_MUS_VIS_1_Notes_Runner.instance.firstNoteAtPosition == 0)
            {
                Challenge_MUS_VIS_1_Notes_Runner.instance.firstNoteAtPosition = sidedArray;
            }

            // Parenting makes the note move with the chunk; localPosition is set afterwards so it
            // is relative to that chunk.
            finalSongNotes3D[noteCount].SetParent(theParentChunk);
            finalSongNotes3D[noteCount].localPosition = new Vector3(sidedArray * Challenge_MUS_VIS_1_Notes_Runner.instance.sideStepSize, 1.2f, 0f);
            finalSongNotes3D[noteCount].gameObject.SetActive(true);

            // Null means no obstacle was rolled for this chunk.
            Transform obstacle = Challenge_MUS_VIS_1_Notes_Runner.instance.runObstacles.GetObstacle();
            if (obstacle != null)
            {
                obstacle.SetParent(theParentChunk);
                // Relies on GetObstacle copying the prefab name onto the instance, since
                // Instantiate would otherwise append "(Clone)" and no case would match.
                if (obstacle.name == "music_box")
                {
                    // The box sits in the note's lane 3.5 units back along z, while the cone takes
                    // the opposite lane beside the note.
                    obstacle.localPosition = new Vector3(sidedArray * Challenge_MUS_VIS_1_Notes_Runner.instance.sideStepSize, 0.5f, -3.5f);
                }
                else if (obstacle.name == "music_cone")
                {
                    obstacle.localPosition = new Vector3(-sidedArray * Challenge_MUS_VIS_1_Notes_Runner.instance.sideStepSize, 0.5f, 0f);
                }
                else
                {
                    obstacle.localPosition = new Vector3(0, 0, 0);
                }
            }

            ++noteCount;
        }
    }

    /// <summary>
    /// Plays the instrument slice for a note name, shows it on the card and counts it toward the
    /// score.
    /// </summary>
    public void PlayNote(string note)
    {
        float x = -1;
        float secondsToPlay = 1.0f;

        // x is the start time in seconds inside the instrument clip, one second per note: C at 0
        // up to B at 6.
        switch (note)
        {
            case "C": x = 0; break;
            case "D": x = 1; break;
            case "E": x = 2; break;
            case "F": x = 3; break;
            case "G": x = 4; break;
            case "A": x = 5; break;
            case "B": x = 6; break;
            // Any other name, including "#", is played and reported as C.
            default: x = 0; note = "C"; break;
        }

        string noteToGo = note.ToUpper();
        ChallengeController.instance.SetOptionInCard(noteToGo, true, "UAC_OTLN" + noteToGo);

        if (x >= 0)
        {
            // Checked before the increment, so the congratulation plays on the 1st, 8th, 15th note
            // and so on.
            if (Challenge_MUS_VIS_1_Notes_Runner.instance.score % 7 == 0)
            {
                Challenge_MUS_VIS_1_Notes_Runner.instance.aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
            }

            ++Challenge_MUS_VIS_1_Notes_Runner.instance.score;
            Challenge_MUS_VIS_1_Notes_Runner.lastNote = note;
            this.musicPlayer.time = x;
            this.musicPlayer.Play();
            // Stops playback one second of DSP time after starting, so only that note's one-second
            // slice is heard.
            this.musicPlayer.SetScheduledEndTime(AudioSettings.dspTime + secondsToPlay);
        }
    }
}
