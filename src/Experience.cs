using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Base of every AR experience, character, challenge and UI controller. It holds the animator and
/// audio sources that its subclasses drive, and the helpers they share to place objects, add
/// colliders and audio, and look up the app's sounds, prefabs, cards and letters.
/// </summary>
public class Experience : MonoBehaviour
{
    [Header("ANIMATION AND AUDIO (Experience.cs)")]
    public Animator anim;
    /// <summary>
    /// The animator state read in the latest Update, compared against state hashes.
    /// </summary>
    public AnimatorStateInfo stateInfo;
    public SoundsHandler soundsHandler;
    /// <summary>
    /// Usually the AudioSources added by AddAudioSources, read back with GetComponents. Play uses
    /// the first one unless given another, PlayFromClip the first one.
    /// </summary>
    public AudioSource[] sounds;
    /// <summary>
    /// The environment or voice source of a challenge scene, set in the scene.
    /// </summary>
    public AudioSource aEnv;
    /// <summary>
    /// Clips of a challenge, set in its scene or by the challenge.
    /// </summary>
    public List<AudioClip> audioClips;
    [HideInInspector]
    public ParticlesHandler particlesHandler;
    /// <summary>
    /// The relationship node of this object, for the experiences that take part in relations.
    /// </summary>
    [HideInInspector]
    public RalraRa.Node nodeExp;

    // #### OBJECT AND ENVIRONMENT ##########

    /// <summary>
    /// Creates the experience's character from its prefab. Subclasses place and set it up.
    /// </summary>
    public virtual GameObject GetCharacter(GameObject obj = null)
    {
        return Instantiate(obj);
    }

    /// <summary>
    /// Creates the experience's environment from its prefab. Subclasses place and set it up.
    /// </summary>
    public virtual GameObject GetEnvironment(GameObject obj = null)
    {
        return Instantiate(obj);
    }

    /// <summary>
    /// Creates the environment that a letter scene's character stands in: obj, or the generic asset
    /// of that name when obj is null, placed under the character, with the sound of the same name
    /// from its SoundsHandler.
    /// </summary>
    public GameObject CreateEnvironment(GameObject obj, string name)
    {
        GameObject environment = Instantiate(obj != null ? obj : GetExperiencesAssetsGeneric<GameObject>(name, "/"));
        SetScale(environment, 0.39f, 0.39f, 0.39f);
        SetPosition(environment, 0f, -0.89f, 0.13f);
        SetRotation(environment, 0, 180, 0);
        SoundsHandler s = environment.GetComponent<SoundsHandler>();
        if (s != null)
            SetAudioEnvironmenByClip(environment, s.GetSound(name));
        return environment;
    }

    /// <summary>
    /// Paints the object with a crayon colour: every material of its renderer.
    /// </summary>
    public virtual void SetColor(Color c)
    {
        Renderer renderer = GetComponent<Renderer>();
        if (renderer == null) return;
        foreach (Material m in renderer.materials)
        {
            m.color = c;
        }
    }

    // #### TRANSFORM ##########

    /// <summary>
    /// Local scale, position and rotation (Euler degrees), so the values hold once the object is
    /// parented under its marker or container.
    /// </summary>
    public void SetScale(GameObject obj, float x, float y, float z)
    {
        obj.transform.localScale = new Vector3(x, y, z);
    }

    public void SetPosition(GameObject obj, float x, float y, float z)
    {
        obj.transform.localPosition = new Vector3(x, y, z);
    }

    public void SetRotation(GameObject obj, float x, float y, float z)
    {
        obj.transform.localRotation = Quaternion.Euler(x, y, z);
    }

    public void SetParent(GameObject obj, GameObject parent, bool worldPositionStays = true)
    {
        obj.transform.SetParent(parent.transform, worldPositionStays);
    }

    /// <summary>
    /// Sets the layer of the object and of all its children.
    /// </summary>
    public static void SetLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.transform)
        {
            SetLayer(child.gameObject, layer);
        }
    }

    public void DestroyChilds(GameObject obj)
    {
        foreach (Transform child in obj.transform)
        {
            Destroy(child.gameObject);
        }
    }

    // #### COLLIDERS ##########
    // Taps reach OnMouseDown only on objects with a collider.

    /// <summary>
    /// A box of the given size, centred on center (the object's origin by default).
    /// </summary>
    public BoxCollider AddBoxCollider(GameObject obj, float x, float y, float z, Vector3 center = default(Vector3))
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.center = center;
        return box;
    }

    /// <summary>
    /// A sphere of the given radius centred on (x, y, z); y equal to the radius sets it on the
    /// object's base.
    /// </summary>
    public SphereCollider AddSphereCollider(GameObject obj, float radius, float x = 0f, float y = 0f, float z = 0f)
    {
        SphereCollider sphere = obj.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.center = new Vector3(x, y, z);
        return sphere;
    }

    /// <summary>
    /// direction is the capsule's axis: 0 for X, 1 for Y, 2 for Z.
    /// </summary>
    public CapsuleCollider AddCapsuleCollider(GameObject obj, Vector3 center, float radius, float height, int direction = 1)
    {
        CapsuleCollider capsule = obj.AddComponent<CapsuleCollider>();
        capsule.center = center;
        capsule.radius = radius;
        capsule.height = height;
        capsule.direction = direction;
        return capsule;
    }

    // #### ANIMATION ##########

    /// <summary>
    /// One of count animations, 0 to count - 1, for the animator's "id" parameter.
    /// </summary>
    public int GetRandomAnimation(int count)
    {
        return Random.Range(0, count);
    }

    /// <summary>
    /// Gives the object, adding one if needed, the animator controller at path in Resources.
    /// </summary>
    public void SetAnimator(GameObject obj, string path)
    {
        Animator animator = obj.GetComponent<Animator>();
        if (animator == null)
        {
            animator = obj.AddComponent<Animator>();
        }
        animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(path);
    }

    // #### AUDIO SOURCES ##########

    public void AddAudioSources(GameObject obj, int count)
    {
        for (int i = 0; i < count; i++)
        {
            AudioSource source = obj.AddComponent<AudioSource>();
            source.playOnAwake = false;
        }
    }

    /// <summary>
    /// Routes the source to a group ("Character", "Voice", "Environment", "Buttons", ...) of an
    /// audio mixer ("Experience", "Challenges") kept in Resources/AudioMixers. Without that mixer or
    /// group the source keeps its output.
    /// </summary>
    public void SetAudioMixer(AudioSource source, string mixerName, string groupName)
    {
        AudioMixer mixer = Resources.Load<AudioMixer>("AudioMixers/" + mixerName);
        if (mixer == null) return;
        AudioMixerGroup[] groups = mixer.FindMatchingGroups(groupName);
        if (groups != null && groups.Length > 0)
        {
            source.outputAudioMixerGroup = groups[0];
        }
    }

    public void SetAudioMixers(AudioSource[] sources, string mixerName, string groupName)
    {
        foreach (AudioSource source in sources)
        {
            SetAudioMixer(source, mixerName, groupName);
        }
    }

    /// <summary>
    /// Adds to the object a looping source on the Environment group and starts it with clip.
    /// </summary>
    public void SetAudioEnvironmenByClip(GameObject obj, AudioClip clip)
    {
        SetAudioEnvironmenByClip(obj.AddComponent<AudioSource>(), clip);
    }

    /// <summary>
    /// Same on a source the object already has.
    /// </summary>
    public void SetAudioEnvironmenByClip(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.loop = true;
        SetAudioMixer(source, "Experience", "Environment");
        source.Play();
    }

    /// <summary>
    /// Same, with the clip at path under Resources/Sounds, e.g. "Cube 2/Home/Home_Environment".
    /// </summary>
    public void SetAudioEnvironment(GameObject obj, string path)
    {
        SetAudioEnvironmenByClip(obj, Resources.Load<AudioClip>("Sounds/" + path));
    }

    /// <summary>
    /// Plays the clip of that name from soundsHandler on sounds[source].
    /// </summary>
    public void Play(string clipName, int source = 0)
    {
        sounds[source].clip = soundsHandler.GetSound(clipName);
        sounds[source].Play();
    }

    /// <summary>
    /// Plays clip on the first source after delay seconds.
    /// </summary>
    public void PlayFromClip(AudioClip clip, float delay = 0f)
    {
        sounds[0].clip = clip;
        sounds[0].PlayDelayed(delay);
    }

    // #### CANVAS GROUPS ##########

    public void TurnOnCanvasGroup(CanvasGroup canvasGroup)
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    public void TurnOffCanvasGroup(CanvasGroup canvasGroup)
    {
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    // #### CONTENT LOOKUP ##########
    // With asset bundles loaded (ABManager) assets are found by name in them; otherwise they come
    // from Resources, the shared content under "AssetBundle/".

    static string Lang()
    {
        return DataController.lang.ToString().ToUpper();
    }

    /// <summary>
    /// The asset name in folder, a path such as "/Sounds Teacher/Phonetics/ES/".
    /// </summary>
    public static T GetExperiencesAssetsGeneric<T>(string name, string folder) where T : Object
    {
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<T>(folder + name);
        }
        return Resources.Load<T>("AssetBundle" + folder + name);
    }

    public static GameObject GetExperiencePrefab(string id)
    {
        return GetExperiencesAssetsGeneric<GameObject>(id, "/Objects/");
    }

    public static Sprite GetExperienceCardSprite(string id)
    {
        return GetExperiencesAssetsGeneric<Sprite>(id, "/Objects Cards/");
    }

    /// <summary>
    /// The spoken name of the experience, in lang or else in the app language.
    /// </summary>
    public static AudioClip GetExperienceNameAudio(string id, string lang = null)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(id, "/Objects Names/" + (string.IsNullOrEmpty(lang) ? Lang() : lang.ToUpper()) + "/");
    }

    public static AudioClip GetAudioClipTeacherExperience(string id)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(id, "/Sounds Teacher/Experiences/" + Lang() + "/");
    }

    public static AudioClip GetSyllableAudioClip(string syllable)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(syllable, "/Sounds Teacher/Syllables/" + Lang() + "/");
    }

    public AudioClip GetAudioClipTeacherLetter(string letter)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(letter, "/Sounds Teacher/Letters/" + Lang() + "/");
    }

    public AudioClip GetAudioClipTeacherNumber(string number)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(number, "/Sounds Teacher/Numbers/" + Lang() + "/");
    }

    public AudioClip GetAudioClipTeacherShape(string shape)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(shape, "/Sounds Teacher/Shapes/" + Lang() + "/");
    }

    public AudioClip GetAudioClipTeacherMusicalNote(string note)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(note, "/Sounds Teacher/Musical Notes/" + Lang() + "/");
    }

    /// <summary>
    /// The sound of a letter (a consonant's phonetic sound), e.g. "m" or "nn".
    /// </summary>
    public AudioClip GetAudioClipAlphabetPhonetic(string letter)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(letter, "/Sounds Companion/Alphabet Phonetics/" + Lang() + "/");
    }

    public AudioClip GetAudioClipCongratulations(string id)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(id, "/Sounds Companion/Congratulations/" + Lang() + "/");
    }

    /// <summary>
    /// A companion instruction of the challenge activity, from its Sounds/Instructions folder.
    /// </summary>
    public AudioClip GetAudioClipCompanionInstruction(string activity, string id)
    {
        return GetExperiencesAssetsGeneric<AudioClip>(id, "/Challenges/" + activity + "/" + Lang() + "/Sounds/Instructions/");
    }

    /// <summary>
    /// A syllable spoken by the teacher, from the syllable sounds in vfs. first (whether the
    /// syllable opens its word) and word are the caller's context; the clip is looked up by the
    /// syllable alone.
    /// </summary>
    public AudioClip GetAudioClipTeacherSyllable(VFS vfs, string syllable, bool first = true, SylWord word = null)
    {
        return vfs.Get<AudioClip>(syllable);
    }

    /// <summary>
    /// A sound by its path under the folder that type names: "EN" (the default) the shared sounds
    /// in Resources/Sounds (Touch/, Effects/), "ALL" the app language's sounds (Companion/, C1/),
    /// "T" the teacher's and "ST" the teacher's sight words.
    /// </summary>
    public AudioClip GetAudioClip(string path, string type = "EN")
    {
        if (ABManager.GetInstance() != null)
        {
            AudioClip clip = ABManager.GetInstance().GetAsset<AudioClip>(path);
            if (clip != null) return clip;
        }
        string folder = "Sounds/";
        switch (type)
        {
            case "ALL": folder = "Sounds/" + Lang() + "/"; break;
            case "T": folder = "Sounds/" + Lang() + "/Teacher/"; break;
            case "ST": folder = "Sounds/" + Lang() + "/Teacher/Sight Words/"; break;
        }
        return Resources.Load<AudioClip>(folder + path);
    }

    /// <summary>
    /// A prefab by its path under the set that type names: "LN" the 3D letters and numbers, "EX"
    /// the experiences' elements.
    /// </summary>
    public GameObject GetPrefab(string path, string type)
    {
        string folder = "Prefabs/";
        switch (type)
        {
            case "LN": folder = "Prefabs/Letters Numbers/"; break;
            case "EX": folder = "Prefabs/Experiences/"; break;
        }
        return Resources.Load<GameObject>(folder + path);
    }

    /// <summary>
    /// The card picture of a word in vfs; variant n is the sprite "id_n".
    /// </summary>
    public Sprite GetExperienceCard(string id, VFS vfs, int variant = 1)
    {
        return vfs.Get<Sprite>(id + "_" + variant);
    }

    // #### LETTERS ##########

    public bool IsAConsonant(string letter)
    {
        if (string.IsNullOrEmpty(letter) || !char.IsLetter(letter[0])) return false;
        return "aeiouáéíóúü".IndexOf(char.ToLower(letter[0])) < 0;
    }

    /// <summary>
    /// The name a consonant's sounds are stored under: "ñ" is "nn".
    /// </summary>
    public string ReviewConsonantString(string letter)
    {
        return letter.Replace("ñ", "nn").Replace("Ñ", "NN");
    }

    /// <summary>
    /// The tracing pattern (a text asset) at path, e.g. under "Challenges/Patterns/Letters/".
    /// </summary>
    public static TextAsset GetLetterPatternVariant(string path)
    {
        if (ABManager.GetInstance() != null)
        {
            TextAsset text = ABManager.GetInstance().GetAsset<TextAsset>(path);
            if (text != null) return text;
        }
        return Resources.Load<TextAsset>(path);
    }

    /// <summary>
    /// The picture of a letter ("A" upper case, "a" lower case) in its variant, the suffix of its
    /// name ("" for the plain one).
    /// </summary>
    public Texture GetLetterImageVariant(string letter, string variant)
    {
        string name = letter + variant;
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<Texture>(name);
        }
        string folder = char.IsUpper(letter[0]) ? "AssetBundle/Letters/Normal/Uppercase/" : "AssetBundle/Letters/Normal/Lowercase/";
        return Resources.Load<Texture>(folder + name);
    }

    /// <summary>
    /// A traced-letter picture such as "activity_trace_letter_cursive_fill_lowercase_a", from
    /// folder, or else from the folder its name gives (cursive or script, upper or lower case).
    /// </summary>
    public static Sprite GetLetterImageVariantSprite(string name, string folder = "")
    {
        if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<Sprite>(name);
        }
        if (string.IsNullOrEmpty(folder))
        {
            folder = "AssetBundle/Letters/" + (name.Contains("_script_") ? "Script/" : "CursiveCX/") + (name.Contains("_uppercase_") ? "Uppercase/" : "Lowercase/");
        }
        return Resources.Load<Sprite>(folder + name);
    }

    // #### 3D OBJECTS OF THE CHALLENGES ##########

    /// <summary>
    /// Places the object of a word (its prefab in vfs) under parent with the position, rotation
    /// and scale that ExperienceData gives its id, raised by yOffset, and names it by its id.
    /// addCollider gives it a box for taps; a touchReceiver is sent "OnTouchExperience" with the
    /// id on each tap once the ExperienceRaycaster added here is enabled.
    /// </summary>
    public GameObject CreateExperience(string id, VFS vfs, Transform parent, bool addCollider = false, float yOffset = 0f, GameObject touchReceiver = null)
    {
        ExperienceDataObj data = ExperienceData.GetData(id);
        return CreateExperience(id, id, data.position, data.rotation, data.scale, vfs, parent, addCollider, yOffset, touchReceiver);
    }

    /// <summary>
    /// Same for a syllable word, which carries its ExperienceData values; its prefab is the one of
    /// its normalized id.
    /// </summary>
    public GameObject CreateExperience(SylWord word, VFS vfs, Transform parent, bool addCollider = false, float yOffset = 0f, GameObject touchReceiver = null)
    {
        return CreateExperience(word.id, word.idNormalized, word.position, word.rotation, word.scale, vfs, parent, addCollider, yOffset, touchReceiver);
    }

    GameObject CreateExperience(string id, string prefabId, Vector3 position, Vector3 rotation, Vector3 scale, VFS vfs, Transform parent, bool addCollider, float yOffset, GameObject touchReceiver)
    {
        GameObject prefab = vfs.Get<GameObject>(prefabId);
        if (prefab == null)
        {
            Debug.LogError("<experience> - CreateExperience() - prefab not found: " + prefabId);
            return null;
        }
        GameObject obj = Instantiate(prefab, parent);
        obj.name = id;
        obj.transform.localPosition = position + new Vector3(0f, yOffset, 0f);
        obj.transform.localRotation = Quaternion.Euler(rotation);
        obj.transform.localScale = scale;
        if (addCollider)
        {
            AddBoxCollider(obj, 1f, 1f, 1f, new Vector3(0f, 0.5f, 0f));
        }
        if (touchReceiver != null)
        {
            obj.AddComponent<ExperienceRaycaster>().Set(id, touchReceiver);
        }
        return obj;
    }

    /// <summary>
    /// Starts animation animationId ("id" parameter, "go" trigger) of the object and, withSound,
    /// its sound (the ExperienceData audio of its id, from its SoundsHandler). Returns the seconds
    /// they last.
    /// </summary>
    public float AnimateExperience(GameObject obj, int animationId = 0, bool withSound = false)
    {
        float duration = 0f;
        Animator animator = obj.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.SetInteger("id", animationId);
            animator.SetTrigger("go");
            duration = animator.GetCurrentAnimatorStateInfo(0).length;
        }
        if (withSound)
        {
            SoundsHandler handler = obj.GetComponentInChildren<SoundsHandler>();
            AudioClip clip = handler != null ? handler.GetSound(ExperienceData.GetData(obj.name).audio) : null;
            if (clip != null)
            {
                GetAudioSource(obj).PlayOneShot(clip);
                duration = Mathf.Max(duration, clip.length);
            }
        }
        return duration;
    }

    /// <summary>
    /// A wrong answer on the object: it shakes and, withSound, the wrong-card sound plays.
    /// </summary>
    public void AnimateExperienceError(GameObject obj, bool withSound = true)
    {
        ShakeExperience(obj);
        if (withSound)
        {
            GetAudioSource(obj).PlayOneShot(GetAudioClip("Touch/card_wrong"));
        }
    }

    /// <summary>
    /// Shakes the object around its place for half a second, by up to amount on each axis (only
    /// sideways if horizontalOnly).
    /// </summary>
    public void ShakeExperience(GameObject obj, bool horizontalOnly = false, float amount = 0.05f)
    {
        StartCoroutine(Shake(obj.transform, horizontalOnly, amount));
    }

    IEnumerator Shake(Transform t, bool horizontalOnly, float amount)
    {
        Vector3 origin = t.localPosition;
        float end = Time.time + 0.5f;
        while (Time.time < end && t != null)
        {
            Vector3 offset = new Vector3(Random.Range(-amount, amount), horizontalOnly ? 0f : Random.Range(-amount, amount), horizontalOnly ? 0f : Random.Range(-amount, amount));
            t.localPosition = origin + offset;
            yield return null;
        }
        if (t != null) t.localPosition = origin;
    }

    /// <summary>
    /// Gives every material of the object and its children the colour; transparent also draws them
    /// in the transparent queue, for colours with alpha.
    /// </summary>
    public void ColorizeExperience(GameObject obj, Color color, bool transparent = false)
    {
        foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
        {
            foreach (Material m in renderer.materials)
            {
                m.color = color;
                if (transparent) m.renderQueue = 3000;
            }
        }
    }

    /// <summary>
    /// Crosses the object out with two lines of the colour and width over its front.
    /// </summary>
    public void CrossOutExperience(GameObject obj, Color color, float width)
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject line = new GameObject("cross_out_" + i);
            line.transform.SetParent(obj.transform, false);
            LineRenderer lr = line.AddComponent<LineRenderer>();
            lr.material = new Material(Shader.Find("Sprites/Default"));
            lr.positionCount = 2;
            lr.startWidth = width;
            lr.endWidth = width;
            lr.startColor = color;
            lr.endColor = color;
            // Line points are in world space: the corners of the object's front face.
            lr.SetPosition(0, obj.transform.TransformPoint(new Vector3(-0.5f, i == 0 ? 0f : 1f, -0.5f)));
            lr.SetPosition(1, obj.transform.TransformPoint(new Vector3(0.5f, i == 0 ? 1f : 0f, -0.5f)));
        }
    }

    /// <summary>
    /// Answers a tap on the object: says its name (from soundsVfs) and plays its animation.
    /// </summary>
    public void PinExperience(GameObject obj, VFS soundsVfs)
    {
        AudioClip clip = soundsVfs.Get<AudioClip>(obj.name);
        if (clip != null)
        {
            GetAudioSource(obj).PlayOneShot(clip);
        }
        AnimateExperience(obj, ExperienceData.GetData(obj.name).animationId[0]);
    }

    /// <summary>
    /// Calls onClick on each tap on the object, giving it a box collider if it has none.
    /// </summary>
    public void AddClickListener(GameObject obj, System.Action onClick)
    {
        if (obj.GetComponent<Collider>() == null)
        {
            AddBoxCollider(obj, 1f, 1f, 1f, new Vector3(0f, 0.5f, 0f));
        }
        obj.AddComponent<ClickListener>().onClick = onClick;
    }

    class ClickListener : MonoBehaviour
    {
        public System.Action onClick;

        void OnMouseDown()
        {
            if (onClick != null) onClick();
        }
    }

    static AudioSource GetAudioSource(GameObject obj)
    {
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            source = obj.AddComponent<AudioSource>();
        }
        return source;
    }
}
