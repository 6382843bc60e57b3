/*
 * A clickable node in a drag-to-connect activity: it holds the id used for matching, an optional
 * label or picture, and a sound. Pointer hooks call MouseDown, MouseEnter and MouseExit, which
 * forward the handle to delegates set by its owner. Play pulses the node while its clip plays.
 * Start clears completed and hides checkMark, so each new instance begins unmatched.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleHandle : MonoBehaviour
{
    public string ac = "";
    /// <summary>
    /// Two handles count as a match when their id values are equal.
    /// </summary>
    public string id;
    [HideInInspector]
    public bool completed = false;
    /// <summary>
    /// AddHandle sets this to the opposite of its right flag, and EnterDrag only accepts an end
    /// handle whose side differs from the start handle's.
    /// </summary>
    public bool isLeft;
    public RawImage image;
    public Transform scalingTarget;
    public AudioSource audioSource;
    public System.Action<CircleHandle> onMouseDown;
    public System.Action<CircleHandle> onMouseEnter;
    public System.Action<CircleHandle> onMouseExit;
    public Text text;
    public RectTransform dragArea;
    public GameObject mark;
    public GameObject checkMark;

    /// <summary>
    /// Separates handles that share an id. The first overload copies id into it, and AddHandle
    /// overwrites it after setting the parameters.
    /// </summary>
    internal string optionId;

    /// <summary>
    /// Only this overload checks text and image before writing, so it works on prefabs that lack
    /// either one.
    /// </summary>
    public void SetParameters(string id, string ac, string text, Texture2D texture, AudioClip audio){
        this.id = id;
        this.ac = ac;
        optionId = id;
        audioSource.clip = audio;
        if (this.text)
        {
            this.text.text = text;
        }
		if (image) 
		{
            image.texture = texture;
		} 
    }

    public void SetParameters(string id, Texture2D texture, AudioClip audio)
    {
        this.id = id;
        image.texture = texture;
        audioSource.clip = audio;
    }

    public void SetParameters(string id, string text, AudioClip audio)
    {
        this.id = id;
        this.text.text = text;
        audioSource.clip = audio;
    }

    public Color ImgColor
    {
        get
        {
            // Returns black when there is no image.
            return image ? image.color : Color.black;
        }
        set
        {
            if (image)
                image.color = value;
        }
    }

    public void SetChecked (bool check)
    {
        mark.SetActive(check);
    }

    public void MouseDown()
    {
        onMouseDown(this);
    }

    public void MouseEnter()
    {
        onMouseEnter(this);
    }

    public void MouseExit()
    {
        // An exit is ignored while the pointer is still over dragArea, so moving into the
        // surrounding area keeps this handle as the drag target.
        if (!MathUtils.MouseOverRT(dragArea))
        {
            onMouseExit(this);
        }
    }

    public void Play() 
    {
        // The node grows to 1.1 over 0.5 s, and a second tween starts after a 0.5 s delay to bring
        // it back to 1, so the pulse lasts 1 s.
        LeanTween.scale(scalingTarget.gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.scale(scalingTarget.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
        audioSource.Play();
    }

	// Use this for initialization
	void Start ()
    {
        completed = false;
        if (checkMark != null)
        {
            checkMark.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
