/*
 * Spawns a particle prefab under an object and keeps it emitting while any of its linked audio
 * sources plays. addMusicNotes instantiates, places and parents the prefab, and Update compares
 * the audio state with the particle state every frame.
 */
using UnityEngine;

public class MusicNotes : MonoBehaviour {
    const string prefab_path = "Prefabs/Elements/Music_Particle_System";

    public AudioSource[] audio_sources;

    private ParticleSystem particles;
    public static MusicNotes addMusicNotes(GameObject ob, AudioSource[] audios, Vector3 pos, Vector3 rot){
        GameObject go = Instantiate(Resources.Load(prefab_path)) as GameObject;
        MusicNotes musicNotes = go.AddComponent<MusicNotes>();

        // Because SetParent is told to keep local values, pos and rot end up relative to ob.
        go.transform.position = pos;
        go.transform.localRotation = Quaternion.Euler(rot);
        go.transform.SetParent(ob.transform, false);
        
        musicNotes.audio_sources = audios;
        return musicNotes;
    }

    // Use this for initialization
    void Start () {
        particles = GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
        // With a null array nothing changes; an empty array counts as none playing and stops the
        // particles.
        bool atLeastOnePlays = false;
        if(audio_sources != null){
            foreach(AudioSource ao in audio_sources){
                if(ao.isPlaying)
                    atLeastOnePlays = true;
            }

            if(atLeastOnePlays && !particles.isPlaying){
                particles.Play();
            }else if(!atLeastOnePlays && particles.isPlaying){
                particles.Stop();
            }
        }
	}
}
