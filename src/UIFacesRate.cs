using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row of five faces in the app-rating window. Touching face i (0..4) sets rateValue to i + 1
/// and highlights it; ResetFaces clears the choice (rateValue 0).
/// </summary>
public class UIFacesRate : MonoBehaviour
{
    public Button[] faces;
    public Color colorNormal = new Color(1, 1, 1, 0.5f);
    public Color colorSelected = Color.white;

    [HideInInspector]
    public int rateValue;

    void Awake()
    {
        for (int i = 0; i < faces.Length; i++)
        {
            int value = i + 1;
            faces[i].onClick.AddListener(() => SelectFace(value));
        }
        ResetFaces();
    }

    public void SelectFace(int value)
    {
        rateValue = value;
        for (int i = 0; i < faces.Length; i++)
        {
            bool selected = i == value - 1;
            faces[i].image.color = selected ? colorSelected : colorNormal;
            faces[i].transform.localScale = Vector3.one * (selected ? 1.2f : 1f);
        }
    }

    public void ResetFaces()
    {
        rateValue = 0;
        foreach (Button face in faces)
        {
            face.image.color = colorNormal;
            face.transform.localScale = Vector3.one;
        }
    }
}
