using UnityEngine;

/// <summary>
/// Tappable sheep that toggles between the single noun and the collective noun, showing or hiding
/// the flock.
/// </summary>
public class Sheep_Noun : Experience
{
    [HideInInspector]
    private WelveLorGeneration pg;
    private Sheep_Noun_Experience sne;
    private bool showingFlock;

    // Start is called before the first frame update
    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSheepNoun();
        // Relies on a fixed hierarchy three levels up holding WelveLorGeneration and
        // Sheep_Noun_Experience; reparenting the object breaks both lookups.
        Transform parent = transform.parent.transform.parent.transform.parent;

        pg = parent.GetComponent<WelveLorGeneration>();
        // Starts in the single-sheep state, matching showingFlock being false and the flock created
        // inactive.
        pg.CreateWord3D(DataController.instance.GetTextNameCharacter("sheep"), soundsHandler.GetSound("sheep_individual_noun"), false);
        sne = parent.GetComponent<Sheep_Noun_Experience>();
    }

    private void OnMouseDown()
    {
        // Each tap flips the state, swapping the 3D word, its spoken clip and the flock's
        // visibility together.
        if (!showingFlock)
        {
            pg.CreateWord3D(DataController.instance.GetTextNameCharacter("flock"), soundsHandler.GetSound("sheep_colective_noun"), false);
            sne.ShowSheeps(true);
            showingFlock = true;
        }
        else
        {
            pg.CreateWord3D(DataController.instance.GetTextNameCharacter("sheep"), soundsHandler.GetSound("sheep_individual_noun"), false);
            sne.ShowSheeps(false);
            showingFlock = false;
        }
    }

    private void PlayIndividual(bool delay = false)
    {
        sounds[0].clip = soundsHandler.GetSound("sheep_individual_noun");

        if(!delay) sounds[0].Play();
        else sounds[0].PlayDelayed(1.5f);
    }

    private void PlayColective()
    {
        sounds[0].clip = soundsHandler.GetSound("sheep_colective_noun");
        sounds[0].Play();
    }

    private void SetAudioSheepNoun()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
