/*
 * Hides a line image, then spins and lengthens it each physics step until its collider touches an
 * object named "LinesPivot". That object is destroyed two seconds later, and the line regains its
 * original color while the challenge is in phase 2.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

public class Group_Line_Connector : MonoBehaviour
{
    private ProceduralImage m_proceduralImage;
    private RectTransform m_rectTransform;
    private BoxCollider2D m_boxCollider2D;
    private Color initColor;

    private int direction = 1;
    private bool foundTarget;

    void Awake()
    {
        m_proceduralImage = GetComponent<ProceduralImage>();
        m_rectTransform = GetComponent<RectTransform>();
        m_boxCollider2D = GetComponent<BoxCollider2D>();
        initColor = m_proceduralImage.color;
        // Alpha zero hides the image until a target is found during phase 2.
        m_proceduralImage.color = new Color32(255, 255, 255, 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        m_boxCollider2D.size = m_rectTransform.sizeDelta;
        m_boxCollider2D.offset = new Vector2(0, -m_rectTransform.sizeDelta.y / 2);
        // A negative rotation z gives 1 and anything else gives -1, choosing the spin direction.
        direction = m_rectTransform.localRotation.z < 0 ? 1 : -1;

    }

    void FixedUpdate()
    {
        if (!foundTarget)
        {
            m_rectTransform.Rotate(transform.forward * direction * Time.deltaTime * 100);
            // Height grows by deltaTime/10, so a 0.02 s step adds 0.002.
            m_rectTransform.sizeDelta = new Vector2(m_rectTransform.sizeDelta.x, m_rectTransform.sizeDelta.y + Time.deltaTime / 10);
        }
        else
        {
            if (Challenge_MAT_VIS_1_Sum_Sets.instance.currentPhase == 2)
                m_proceduralImage.color = initColor;
        }
            
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if ("LinesPivot" == collision.name)
        {
            foundTarget = true;
            Destroy(collision.gameObject, 2);
        }
    }
}
