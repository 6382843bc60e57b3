using UnityEngine;
using UnityEngine.UI;

public class ABSprite : MonoBehaviour
{
    public string path;

    // Start is called before the first frame update
    void Start()
    {
        // Without an ABManager the sprite already assigned to the Image is kept.
        if (ABManager.GetInstance())
        {
            GetComponent<Image>().sprite = ABManager.GetInstance().GetAsset<Sprite>(path);
        }

    }
}
