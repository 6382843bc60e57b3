/*
 * Turns the eight bars of a xylophone model into playable keys. Start fills a map from bar index
 * to note name. For each bar from 1 to 8, it adds a Xylophone_Key, gives the key one audio source
 * with that note's clip, and attaches floating music notes. The components must be added before
 * the sound step, which reads them back with GetComponent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Xylophone : Experience
{

    private Dictionary<int, string> notes = new Dictionary<int, string>();

    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();

        SetDictionaryNotes();
        for(int i=1; i<=8; i++)
        {
            // The name is built as "xylophone_bar_0" plus i, which matches the bars 01 to 08.
            GameObject key = gameObject.transform.Find("xylophone").transform.Find("xylophone_bar_0" + i.ToString()).gameObject;
            AddXylophoneComponents(key);
            AddXylophoneKeySound(key, i, 0);
        }
    }

    private void SetDictionaryNotes()
    {
        notes[1] = "DO";
        notes[2] = "RE";
        notes[3] = "MI";
        notes[4] = "FA";
        notes[5] = "SOL";
        notes[6] = "LA";
        notes[7] = "SI";
        // Bar 8 uses the "DO_Minus" clip, while bar 1 uses "DO".
        notes[8] = "DO_Minus";
    }

    private void AddXylophoneComponents(GameObject obj)
    {
        obj.AddComponent<Xylophone_Key>();
    }

    private void AddXylophoneKeySound(GameObject obj, int i, int num)
    {
        Xylophone_Key key = obj.GetComponent<Xylophone_Key>();
        key.AddAudioSources(obj, 1);
        key.sounds = key.GetComponents<AudioSource>();

        key.sounds[0].clip = soundsHandler.GetSound(notes[i]);

        MusicNotes.addMusicNotes(obj, key.sounds, new Vector3(xPosNote, 1.1f, 0), new Vector3(0, 0, 0));
        // Each key's notes sit 0.3 further along X: bar 1 at 0, bar 2 at 0.3, and bar 8 at 2.1.
        xPosNote += 0.3f;
    }

    private float xPosNote;
}
