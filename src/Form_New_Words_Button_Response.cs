/*
 * Links a UI Button to one option word. Awake subscribes OnPress, which sends the word set by Init
 * to the challenge's CheckResponse. Enable and Disable switch the Button component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Form_New_Words_Button_Response : MonoBehaviour
{
    public SylWord sylWord;
    private Button m_button;

    private void Awake()
    {
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(OnPress);
    }

    public void Init(SylWord word)
    {
        sylWord = word;
    }

    public void Disable()
    {
        m_button.enabled = false;
    }

    public void Enable()
    {
        m_button.enabled = true;
    }

    private void OnPress()
    {
        Challenge_LIN_VIS_Form_New_Words_1.instance.CheckResponse(sylWord);
    }
}
