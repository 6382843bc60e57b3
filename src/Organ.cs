/*
 * Sets up a playable organ. Start finds four keys under keys_white_top and four under
 * keys_white_bottom, and gives each a BoxCollider, an Organ_Key and one audio source. The top keys
 * get clips organ_n1 to organ_n4, and the bottom keys get organ_n4 to organ_n7. Start then looks
 * up the organ's relationship node. SetColor tints only the materials whose name contains
 * organ_wood.
 */
using UnityEngine;

public class Organ : Experience
{
    public override void SetColor(Color c)//Cambia el color del organo
    {
        Renderer[] children = GetComponentsInChildren<Renderer>();
        foreach (Renderer child in children)
        {
            // Renderer.materials returns this renderer's own material instances, so tinting them
            // leaves other objects that share the asset unchanged.
            for (int i = 0; i < child.materials.Length; i++)
            {
                if (child.materials[i].name.Contains("organ_wood")) //organ_wood
                {
                    child.materials[i].color = c;
                }
            }
        }
    }

    void Start()
    {
        soundsHandler = this.GetComponent<SoundsHandler>();

        for (int i = 1; i <= 4; i++)
        {
            // If a named child is missing, Find returns null and the chained access throws.
            GameObject key = this.gameObject.transform.Find("keys_white_top").transform.Find("key_white_top_0" + i).gameObject;
            AddOrganComponents(key);
            AddOrganKeySound(key, i, 0);
        }

        for (int i = 1; i <= 4; i++)
        {
            GameObject key = this.gameObject.transform.Find("keys_white_bottom").transform
                .Find("keys_white_bottom_0" + i).gameObject;
            AddOrganComponents(key);
            // The offset of 3 shifts the bottom row, so bottom key 1 plays organ_n4, the same clip
            // name as top key 4.
            AddOrganKeySound(key, i, 3);
        }

        nodeExp         = RalraRa.Relationship.GetNodeBySlug("ORGAN");
    }

    void AddOrganComponents(GameObject obj)
    {
        Debug.Log("AddOrganComponents" + obj.name);
        var meshCollider = obj.AddComponent<BoxCollider>();

        var organKey = obj.AddComponent<Organ_Key>();
    }
    
    void AddOrganKeySound(GameObject obj, int i, int num)
    {
        // AddOrganComponents must run first, because the Organ_Key read here is the one it added.
        Organ_Key organ_Key = obj.GetComponent<Organ_Key>();

        organ_Key.AddAudioSources(obj, 1);

        organ_Key.sounds = organ_Key.GetComponents<AudioSource>(); 

        organ_Key.sounds[0].clip = soundsHandler.GetSound("organ_n" + (i + num));
        
        MusicNotes.addMusicNotes(this.gameObject, organ_Key.sounds, new Vector3(0f, 1.1f, 0.4f), new Vector3(0f, 0f, 0f));
    }
}
