/*
 * Drives one pet model, a cat or dog, through Unity's Animator, audio and particle effects.
 * FixedUpdate moves it from a joystick or toward a followed transform and switches the walk flags.
 * When the pet stands still, Update picks an idle variant every two seconds. Touch, Animate and
 * the bath code call PlayVoice and PlayEffect. PlayEffect shares one particle pool and swaps the
 * skinned mesh's material between the original, cached in Awake, and a dirt material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(AudioSource), typeof(SoundsHandler))]
[RequireComponent(typeof(BoxCollider))]
public class PetRealistic : MonoBehaviour
{
    public enum PetType{
        cat,
        dog
    }
    public enum PetAnimations {None, Sit, Sleep, Eat, Jump, Fear, Lick};
    public enum PetEffect{None, Happy, Love, Sad, Dirt, Tick, Food, Bubbles};

    public PetType petType;
    private Animator m_animator;
    public AnimatorOverrideController m_animatorOC;
    private SoundsHandler m_soundsHandler;
    private AudioSource m_audioSourceVoice;
    private AudioSource m_audioSourceEffects;
    private SkinnedMeshRenderer m_skinnedMeshRenderer;
    private Texture m_originalTexture;
    private Material m_originalMaterial;
    private bool randomize = false;
    private Joystick joystick;
    public Transform followObject;
    private float isWalkingDelay;
    private bool walking;
    private float touchDelay;
    public int maxRnd = 5;
    private int touchCount;
    /// <summary>
    /// Starts as None, so a first Animate(None) does nothing.
    /// </summary>
    private PetAnimations lastAnimation;
    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_soundsHandler = GetComponent<SoundsHandler>();
        m_audioSourceVoice = GetComponent<AudioSource>();
        // A second AudioSource, so effect sounds do not cut off the voice source that GetComponent
        // returns.
        m_audioSourceEffects = gameObject.AddComponent<AudioSource>();

        if (m_animatorOC != null)
            m_animator.runtimeAnimatorController = m_animatorOC;


        // Keeps the first direct child that has a SkinnedMeshRenderer. Its material is cached as
        // the clean reference that Touch and PlayEffect compare against.
        foreach (Transform child in this.transform)
        {
            m_skinnedMeshRenderer = child.GetComponent<SkinnedMeshRenderer>();
            if(m_skinnedMeshRenderer != null)
            {
                m_originalTexture = m_skinnedMeshRenderer.material.mainTexture;
                m_originalMaterial = m_skinnedMeshRenderer.material;
                break;
            }
        }

    }

    private void Start()
    {
        // The speed falls in 1 to 1.5, so several pets do not animate in step.
        m_animator.speed = 1 + Random.Range(0f, 0.5f);
    }

    public bool canTouch = true;
    private bool generateRnd = true;
    void Update()
    {
        if (!randomize)
            return;

        if (walking)
            return;

        // Time.time % 2 rounds to 0 only in about the first half second of each two-second cycle.
        // The flag lets "rnd" be set once in that window and re-arms it afterward. The integer
        // Random.Range excludes its maximum, so maxRnd 5 yields 0 to 4.
        if ((Mathf.RoundToInt(Time.time % 2) == 0) && generateRnd)
        {
            m_animator.SetInteger("rnd", Mathf.RoundToInt(Random.Range(0, maxRnd)));
            generateRnd = false;
        }
        else if (Mathf.RoundToInt(Time.time % 2) != 0)
        {
            generateRnd = true;
        }
    }

    void FixedUpdate()
    {
        if (joystick != null)
        {
            Vector3 joyvector = new Vector3(joystick.X, 0, joystick.Y);
            Vector3 joyDirection = joyvector + transform.position;
            transform.LookAt(joyDirection);
            transform.position += joyvector * Time.deltaTime * 25.5f;
            // The walk speed is the sum of absolute axes. For example X 0.6 and Y -0.3 give an
            // animator speed of 0.9.
            walking = joystick.X + joystick.Y != 0 ? true : false;
            float xSpeed = joystick.X < 0 ? joystick.X * -1 : joystick.X;
            float ySpeed = joystick.Y < 0 ? joystick.Y * -1 : joystick.Y;
            float animSpeed = ( xSpeed + ySpeed);
            m_animator.SetBool("walk", walking);
            if (walking)
            {
                SetRandomAnimationsStatus(false);
                m_animator.speed = animSpeed;
                isWalkingDelay += Time.deltaTime;
                // is_walking turns on only after 0.1 s of continuous input, so brief stick flicks
                // set only "walk".
                if(isWalkingDelay > 0.1f)
                    m_animator.SetBool("is_walking", walking);
            }
            else
            {
                m_animator.speed = 1f;
                isWalkingDelay = 0;
                m_animator.SetBool("is_walking", false);
                if(!randomize)
                    Animate_Random();

            }
        }
        else if(followObject != null)
        {
            SetRandomAnimationsStatus(false);

            Vector3 targetVector = followObject.position;
            targetVector.y = transform.position.y;
            transform.LookAt(targetVector);

            // Covers a fixed fraction of the remaining distance each step, half of deltaTime. At
            // 0.02 s per step that is 1%, so the pet slows as it nears the target, on a plane at
            // its own height.
            Vector3 movementVector = Vector3.Lerp(transform.position, followObject.position, Time.deltaTime * 0.5f);
            movementVector.y = transform.position.y;
            transform.position = movementVector;
            isWalkingDelay += Time.deltaTime;
            if(isWalkingDelay > 0.1f)
            {
                m_animator.SetBool("walk", true);
            }
            if(isWalkingDelay > 0.3f)
            {
                m_animator.SetBool("is_walking", true);
            } 
        }
        else
        {
            // Runs once after a follow or walk ends: it clears the flags, zeroes the timer so it
            // will not repeat, and resumes idle randomness.
            if (isWalkingDelay > 0)
            {
                m_animator.SetBool("walk", false);
                m_animator.SetBool("is_walking", false);
                isWalkingDelay = 0;
                Animate_Random();
            }
        }
    }

    public void OnMouseDown()
    {
        // Limits taps to one per second. Calling Touch directly skips this check.
        if(touchDelay < Time.time)
        {
            Touch();
        }
    }

    public void Touch()
    {

        if (canTouch == false)
            return;

        // Touches count only while the pet wears its clean material. On every fourth counted
        // touch, a roll of 51 to 99 shows Love and any other roll shows Happy.
        if(m_skinnedMeshRenderer.material == m_originalMaterial)
        {
            touchCount += 1;
            if(touchCount > 3)
            {
                if (Random.Range(0, 100) > 50)
                {
                    PlayEffect(PetEffect.Love);
                }
                else
                {
                    PlayEffect(PetEffect.Happy);
                }
                touchCount = 0;
            }
        }

        touchDelay = Time.time + 1;
        PlayVoice();
    }

    public void PlayVoice(float volume = 1f, bool onlySound = false)
    {
        m_audioSourceVoice.volume = 1;
        // Shuffles a copy of the clip list and plays the first clip whose name does not start with
        // "pet_info". If every clip has that prefix, nothing plays.
        AudioClip[] audios = m_soundsHandler.sounds.ToArray();
        MathUtils.Shuffle(audios);
        foreach ( AudioClip clip in audios)
        {
            if(!clip.name.StartsWith("pet_info"))
            {
                if (!onlySound)
                    m_animator.SetTrigger("action_bark");

                m_audioSourceVoice.pitch = Random.Range(0.9f, 1.1f);
                m_audioSourceVoice.volume = volume;
                m_audioSourceVoice.PlayOneShot(clip);
                break;
            }
        }
    }
    
    public void PlayVoiceRandomTime(float volume = 1f)
    {
        StartCoroutine(RunPlayVoiceRandomTime(volume));
    }

    private IEnumerator RunPlayVoiceRandomTime(float volume = 1)
    {
        // The integer Random.Range gives a whole delay of 0 to 3 seconds.
        yield return new WaitForSeconds(Random.Range(0, 4));
        PlayVoice(volume);
    }

    public AudioClip GetSound(string soundName)
    {
        return m_soundsHandler.GetSound(soundName);
    }

    public void PlayEffect()
    {
        PetEffect[] petEfctEnum = (PetEffect[])System.Enum.GetValues(typeof(PetEffect));
        // The integer Range excludes its maximum. With 8 values it picks None through Food, and
        // None returns at once.
        PlayEffect(petEfctEnum[Random.Range(0, petEfctEnum.Length - 1)]);
    }

    public void PlayEffect(PetEffect fx, bool cleanMaterial = true, bool playSfx = true)
    {
        if (fx == PetEffect.None)
            return;

        if (m_skinnedMeshRenderer.material != m_originalMaterial && cleanMaterial)
        {
            m_skinnedMeshRenderer.material = m_originalMaterial;
            m_skinnedMeshRenderer.material.mainTexture = m_originalTexture;
        }

        string fxN = fx.ToString().ToLower();

        ParticleSystem ps = null;
        // If any pooled system is still playing, the call returns with no effect or sound.
        // Otherwise it reuses an inactive system whose name matches.
        foreach ( var psItem in psPool)
        {
            if (psItem.isPlaying)
            {
                return;
            }

            if (psItem.name == fxN && !psItem.gameObject.activeInHierarchy)
            {
                psItem.gameObject.SetActive(true);
                psItem.Stop();
                ps = psItem;
                break;
            }
        }

        // Dirt has no particles of its own. It blends a per-type dirt texture over the original
        // texture, then shows the Tick particles.
        if (fx == PetEffect.Dirt)
        {
            
            m_skinnedMeshRenderer.material = Resources.Load<Material>("Materials/effect_dirt");
            m_skinnedMeshRenderer.material.SetTexture("_MainTex", m_originalTexture);
            m_skinnedMeshRenderer.material.SetTexture("_MainTex2", Resources.Load<Texture>("Images/dirty_" + petType.ToString()));

            fx = PetEffect.Tick;
            fxN = fx.ToString().ToLower();
        }

        if (ps == null)
        {
            ps = Instantiate(Resources.Load<GameObject>("Prefabs/Particle Effects/effect_" + fxN), this.transform).GetComponent<ParticleSystem>();
            psPool.Add(ps);
        }
        
        // Naming the instance after the effect lets the pool lookup above find it again.
        ps.transform.name = fxN;

        if (fx == PetEffect.Food)
        {
            if(petType == PetType.dog)
                ps.transform.localPosition = new Vector3(0, 0.05f, 0.4f);
            else
                ps.transform.localPosition = new Vector3(0, 0.05f, 0.2f);
        }
        else if(fx == PetEffect.Tick)
            ps.transform.localPosition = new Vector3(0, -0.05f, 0f);
        else
            ps.transform.localPosition = Vector3.zero;

        ps.transform.localRotation = Quaternion.identity;
        ps.Play();

        // The sound is loaded by the same effect name, so an effect may have no sound.
        AudioClip audioClip = Resources.Load<AudioClip>("Sounds/Effects/effect_" + fxN);
        if (audioClip != null && playSfx)
        {
            m_audioSourceEffects.volume = 0.4f;
            m_audioSourceEffects.clip = audioClip;
            m_audioSourceEffects.Play();
        }
    }

    public void SetRandomAnimationsStatus(bool status)
    {
        randomize = status;
        // Fetches the Animator again on every call rather than relying on the cache from Awake.
        m_animator = GetComponent<Animator>();
        m_animator.SetBool("randomize", status);
    }

    public void Animate_Random()
    {
        SetRandomAnimationsStatus(true);
    }

    public void Animate(PetAnimations anim, bool playVoice = true)
    {
        if (lastAnimation == anim)
            return;
        lastAnimation = anim;
        SetRandomAnimationsStatus(false);
        if(playVoice)
            PlayVoice();
        // For example, Sit fires "action_sit".
        m_animator.SetTrigger("action_" + anim.ToString().ToLower());

        if(anim == PetAnimations.Eat)
        {
            PlayEffect(PetEffect.Food);
            m_animator.SetTrigger("action_eat");
        }
    }

    public void SetJoystick(Joystick joy)
    {
        joystick = joy;
    }

    public void SetColliderEnabled(bool enabled = true)
    {
        transform.GetComponent<BoxCollider>().enabled = enabled;
    }

    /// <summary>
    /// Particle systems created by PlayEffect, parented to the pet and reused by name.
    /// </summary>
    List<ParticleSystem> psPool = new List<ParticleSystem>();
}
