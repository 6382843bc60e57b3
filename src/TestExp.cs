using UnityEngine;

public class TestExp : MonoBehaviour
{

    public int animCount;
    public AudioClip[] sounds;

    public AudioSource audioSource;

    int lastAnim;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// id picks both the animator state and the clip, so sounds must have more than id entries or
    /// this throws.
    /// </summary>
    public void PlayAnimation(int id){

        GetComponent<Animator>().SetInteger("id", id);
        GetComponent<Animator>().SetTrigger("go");


        audioSource.clip = sounds[id];
        audioSource.Play();
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
