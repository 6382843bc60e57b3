/*
 * Makes a hat that bursts objects when clicked or touched by a WandTail. Start loads seven
 * templates: four models from the parent loader's bank, with their SightWordControllers disabled,
 * and three letter prefabs. It also prepares four sound sources. A click or wand touch plays the
 * particle burst and a random sound, and sets to_emit to emission_count. Update spends that count
 * at emission_rate objects per second. Each spawned object is a clone of a random template,
 * parented to the hat, given a MagicObject that launches it in a cone, and rescaled so its radius
 * equals objects_size.
 */
using UnityEngine;

public class MagicHat : Experience
{
    public float emission_rate = 3f;
    public int emission_count = 3;
    public float lifetime = 2f;
    public float cone_aperture = 0.5f;
    public float force = 1f;
    public float objects_size = 1f;

    /// <summary>
    /// Slots 4 to 6 hold the letter prefabs; Update relies on this order to give ids of 4 or more a
    /// 3.5 scale before normalising.
    /// </summary>
    GameObject[] objects;

    /// <summary>
    /// Fractional emission carried between frames so that low rates still emit over time.
    /// </summary>
    float next_emit = 0;

    public ParticleSystem expl;

    private int effectToPlay;
    /// <summary>
    /// Objects left to spawn from the current burst. Each trigger resets it to emission_count
    /// rather than adding to it.
    /// </summary>
    private int to_emit;

    SightWordController[] comp;
    void Start()
    {
        var asyncLoader = this.GetComponentInParent<AsyncExperienceLoader>();

        objects = new GameObject[7];
        objects[0] = asyncLoader.bank.GetAsset<GameObject>("/Objects/elephant");
        DisableSightWords(objects[0]);

        objects[1] = asyncLoader.bank.GetAsset<GameObject>("/Objects/flower");
        // These scales get rescaled at emit time by ComputeObjectRadius normalisation.
        objects[1].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        DisableSightWords(objects[1]);

        objects[2] = asyncLoader.bank.GetAsset<GameObject>("/Objects/jaguar");
        objects[2].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        DisableSightWords(objects[2]);

        objects[3] = asyncLoader.bank.GetAsset<GameObject>("/Objects/airplane");
        // The airplane's Animator is disabled on the template here, and Update also disables it on
        // each clone it finds by name.
        objects[3].GetComponent<Animator>().enabled = false;
        objects[3].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        DisableSightWords(objects[3]);

        objects[4] = this.GetPrefab("letter_a", "LN");
        objects[5] = this.GetPrefab("letter_b", "LN");
        objects[6] = this.GetPrefab("letter_c", "LN");

        SetAudioMagic();
    }

    void DisableSightWords(GameObject obj)
    {
        comp = obj.GetComponentsInChildren<SightWordController>();
        for (int k = 0; k < comp.Length; k++)
        {
            comp[k].enabled = false;
        }
        comp = null;
    }

    void OnMouseDown()
    {
        expl.Play();

        to_emit = emission_count;

        // play random sound effect
        effectToPlay = UnityEngine.Random.Range(0, 4);

        // An integer range of 0 to 4 yields 0 to 3, one index per source set up in SetAudioMagic.
        // A source that is already playing is not restarted.
        if (!sounds[effectToPlay].isPlaying)
        {
            sounds[effectToPlay].Play();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders carrying a WandTail count, and they trigger exactly what a click does.
        if (other.GetComponent<WandTail>() != null)
        {
            expl.Play();

            to_emit = emission_count;

            // play random sound effect
            effectToPlay = UnityEngine.Random.Range(0, 4);

            if (!sounds[effectToPlay].isPlaying)
            {
                sounds[effectToPlay].Play();
            }
        }
    }

    /// <summary>
    /// Measures each renderer as the distance from the object's pivot to its bounds centre, plus
    /// the bounds' largest side, and keeps the maximum. For example, a centre 1 unit away with a
    /// 2×1×1 box gives 3. With no renderers, the result is 0.
    /// </summary>
    float ComputeObjectRadius(GameObject ob)
    {
        float r = 0;
        Vector3 pos = ob.transform.position;
        foreach (var renderer in ob.GetComponentsInChildren<Renderer>())
        {
            // Get radius of this renderer
            Vector3 sizes = renderer.bounds.max - renderer.bounds.min;
            float r2 = (renderer.bounds.center - pos).magnitude + Mathf.Max(sizes.x, Mathf.Max(sizes.y, sizes.z));
            if (r2 > r)
            {
                r = r2;
            }
        }
        var rr = ob.GetComponent<Renderer>();
        if (rr != null)
        {
            Vector3 sizes = rr.bounds.max - rr.bounds.min;
            float r2 = (rr.bounds.center - pos).magnitude + Mathf.Max(sizes.x, Mathf.Max(sizes.y, sizes.z));
            if (r2 > r)
            {
                r = r2;
            }
        }
        return r;
    }

    void Update()
    {
        if (objects.Length == 0)
        {
            return;
        }
        // For example, a rate of 3 at a deltaTime of 0.5 adds 1.5: n is 1, one object spawns, and
        // 0.5 carries to the next frame.
        next_emit += Time.deltaTime * emission_rate;
        int n = (int)next_emit;
        next_emit -= n;
        // The loop stops when either the frame quota n or the burst count runs out. Quota left
        // over while to_emit is 0 is not kept, because n was already subtracted.
        for (int k = 0; k < n && to_emit > 0; k++)
        {
            int id = Random.Range(0, objects.Length);
            GameObject ob = UnityEngine.Object.Instantiate(objects[id]);

            if (ob.name.Equals("Airplane(Clone)"))
            {
                var anim = ob.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.enabled = false;
                }
            }

            if (id >= 4)
            {
                ob.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
            }

            // Passing false keeps the template's local scale under the hat; the world position is
            // then set to the hat's centre.
            ob.transform.SetParent(this.gameObject.transform, false);
            MagicObject mgo = ob.AddComponent<MagicObject>();
            // The hat's local up in world space. TransformVector includes scale, so MagicObject
            // normalises it in Start.
            mgo.cone_dir = this.transform.TransformVector(new Vector3(0, 1, 0));
            mgo.cone_aperture = cone_aperture;
            mgo.force = force;
            mgo.lifetime = lifetime;
            mgo.transform.position = this.transform.position;


            float radius = ComputeObjectRadius(ob);
            // Normalises size so the radius equals objects_size. A radius of 2 with size 1 halves
            // the current scale. A zero radius is skipped to avoid dividing by zero.
            if (radius > 0)
            {
                ob.transform.localScale = ob.transform.localScale * objects_size / radius;
            }

            to_emit--;
        }
    }

    void SetAudioMagic()
    {
        this.AddAudioSources(this.gameObject, 4);

        sounds = this.GetComponents<AudioSource>();

        var asyncLoader = this.GetComponentInParent<AsyncExperienceLoader>();

        for (int wi = 0; wi < 4; wi++)
        {
            // Clips magic_effect_1 to magic_effect_4 come from the SoundsHandler on the parent
            // transform, not on this object.
            sounds[wi].clip = this.transform.parent.GetComponent<SoundsHandler>().GetSound("magic_effect_" + (wi + 1));
        }
        
        this.SetAudioMixers(sounds, "Experience", "Character");
    }
}
