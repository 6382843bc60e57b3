/*
 * Keeps a UI hint button turned against a companion's rotation and shifted sideways by it, and
 * plays the show animation and sound each time it is enabled. Hiding only clears the animator
 * flag, while DisableObject deactivates it separately.
 */
using UnityEngine;

public class AudioHintButton : MonoBehaviour
{
    public Transform companion_body;

    private RectTransform rectTransform;
    private Vector3 initPos;
    public float movementFactor;
    public Animator animator;
    public AudioSource showingAudio;
    public AudioClipByLetter audioClipByLetterScr;

    private Quaternion rotation;
    private Vector3 position;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // Captured once, so every frame offsets from this anchor rather than accumulating.
        initPos = rectTransform.position;
    }

    void Update()
    {
        if(rectTransform && companion_body)
        {
            rectTransform.rotation = Quaternion.Inverse(companion_body.localRotation);
            position = initPos;
            // Uses the quaternion's z component (-1 to 1), not an angle: z 0.5 with factor 10
            // shifts x by -5.
            position.x += rectTransform.rotation.z * -movementFactor;
            rectTransform.position = position;
        }
    }

    private void OnEnable()
    {
        ShowButton();
    }

    public void ShowButton()
    {
        this.gameObject.SetActive(true);
        animator.SetBool("show", true);
        showingAudio.Play();
    }

    public void HideButton()
    {
        animator.SetBool("show", false);
    }

    public void DisableObject()
    {
        this.gameObject.SetActive(false);
    }
}
