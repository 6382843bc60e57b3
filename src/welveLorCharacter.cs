/*
 * A character that uses a state stack. Start fetches its Animator and pushes an idle state. Each
 * frame that state walks the character forward while mov is positive. The other methods set
 * animator triggers and bools for gestures and moods, and LookTo points both eyes at an object.
 */
using UnityEngine;


public class WelvelorCharacter : OWS 
{
    public enum CharacterId { crab, turtle, fish, octopus }

    public class IdlSt : State
    {
        public WelvelorCharacter ch;

        public IdlSt(WelvelorCharacter c)
        {
            ch = c;
        }

        public override void Update()
        {
            // Any positive mov walks forward at vel units per second and turns walking on. Zero or
            // negative stands still and turns walking off.
            ch.anim.SetBool("walking", ch.mov > 0);
            if (ch.mov > 0)
            {
                ch.transform.position += ch.transform.forward * ch.vel * Time.deltaTime;
            }
        }
    }
    
    public EyeLook   eye1, eye2;
    public float     vel = 1f;
    public float     rot_vel = 10f;
    public int       mov;
    public int       rot;
    public Animator  anim;

    void Start ()
    {
        // The animator is taken from the same object, replacing any value set in the inspector.
        anim = GetComponent<Animator>();
        PushState(new IdlSt(this));
    }

    public void SayHello()
    {
        anim.SetTrigger("hello");
    }

    public void LookTo(GameObject o)
    {
        // Both eyes share the same target.
        eye1.target = eye2.target = o;
    }

    public void GoSad()
    {
        anim.SetBool("sad", true);
    }

    public void GoHappy()
    {
        anim.SetBool("sad", false);
    }

    public void Reach()
    {
        anim.SetTrigger("reach");
    }

    public void Congratulations()
    {
        anim.SetTrigger("congratulations");
    }

    public void Slept()
    {
        anim.SetBool("slept", true);
    }
}
