/*
 * Drop target for one bucket type. Set, called from StartGame, labels and sizes it and renames its
 * GameObject "bucket", the name that SSR2_Word's trigger checks for. Clicking it plays that type's
 * sound through the challenge instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSR2_Bucket : MonoBehaviour {
    public Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.Bucket.rType value;
    public Text uiText;
    BoxCollider2D m_boxCollider2D;
    Image m_image;
    Button m_button;

    void Awake()
    {
        m_boxCollider2D = GetComponent<BoxCollider2D>();
        m_image = GetComponent<Image>();

        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(OnBtn);

        // uiText becomes the first child that has a Text component.
        foreach (Transform child in transform){
            if (child.GetComponent<Text>() != null)
            {
                uiText = child.GetComponent<Text>();
                return;
            }
        }
    }

    public void Set(Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.Bucket b, Sprite spr, Vector2 size)
    {
        value = b.rClass;
        uiText.text = b.name;
        name = "bucket";

        // Font size is 15% of the cell width, e.g. 200 gives 30; the collider covers half the cell
        // in each dimension.
        uiText.fontSize = Mathf.RoundToInt(size.x*.15f);

        m_image.sprite = spr;
        m_boxCollider2D.size = size / 2f;
    }

    void OnBtn()
    {
        if (Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance != null)
        {
            Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance.PlayBucketSound(value);
        }
    }
}
