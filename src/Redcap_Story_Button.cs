/*
 * Each topic button maps its typebutton to a clip name and a definition text, writes the text on
 * the shared story text mesh and plays the clip through the story's Redcap.
 */
using UnityEngine;

public class Redcap_Story_Button : Experience
{
    /// <summary>
    /// Assigned by Redcap_Story_Experience when the scene is built.
    /// </summary>
    [HideInInspector] public Redcap_Story redcap_story;

    public string typebutton;

    private string nameAudioClip;

    public void OnMouseDown()
    {
        // An unmatched typebutton leaves the text as it was and nameAudioClip at its previous
        // value, null before the first match.
        switch (typebutton)
        {
            case "narrador":
                nameAudioClip = "redcap_story_2_narrador";
                redcap_story.tmp.text = "Narrador: es quien cuenta los hechos que ocurren.";
                break;
            case "personajes":
                nameAudioClip = "redcap_story_3_personajes";
                redcap_story.tmp.text = "Personajes: en el cuento participan pocos personajes. Cada uno de los personajes presenta características físicas y psicológicas.";
                break;
            case "tiempo":
                nameAudioClip = "redcap_story_4_tiempo";
                redcap_story.tmp.text = "Tiempo: los hechos que se narran se sitúan en una época determinada.";
                break;
            case "ambiente":
                nameAudioClip = "redcap_story_5_ambiente";
                redcap_story.tmp.text = "Ambiente: el ambiente físico corresponde al lugar o lugares en que se desarrollan los hechos.";
                break;
        }

        redcap_story.soundsHandler.GetSound(nameAudioClip);
        redcap_story.redcap.PlayClip(redcap_story.soundsHandler.GetSound(nameAudioClip));
    }
}
