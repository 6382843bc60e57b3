// Stand-in for Unity's UnityEngine.UI.InputField: holds the typed text and raises onValueChanged, and onEndEdit when its edit ends.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IDeselectHandler
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField]
        protected string m_Text = string.Empty;
        [SerializeField]
        private int m_CharacterLimit;
        [SerializeField]
        private ContentType m_ContentType = ContentType.Standard;
        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [System.Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        private bool m_HasFocus;

        public string text
        {
            get { return m_Text; }
            set
            {
                // The content type is not applied here: Unity's text setter also drops characters
                // that the content type's validation rejects and strips line breaks from a
                // single-line field.
                string newText = value ?? string.Empty;
                if (m_CharacterLimit > 0 && newText.Length > m_CharacterLimit)
                    newText = newText.Substring(0, m_CharacterLimit);
                if (m_Text == newText)
                    return;
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Mathf.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                    text = m_Text;
            }
        }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        /// <summary>
        /// Focus is taken at once and no text is selected, whereas Unity only marks the field to be
        /// activated on its next update.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            m_HasFocus = true;
        }

        public void DeactivateInputField()
        {
            if (!m_HasFocus)
                return;
            m_HasFocus = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
        }
    }
}
