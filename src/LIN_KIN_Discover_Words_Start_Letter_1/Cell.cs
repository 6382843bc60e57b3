/*
 * UI letter cell. SetLetter stores a character and shows it uppercased in text, and SetHL records
 * a highlight flag without touching highLight. The drag interface methods only write log messages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LIN_KIN_Discover_Words_Start_Letter_1
{
    public class Cell : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public char letter;
        public Text text;
        internal bool hl;
        public GameObject highLight;



        public void SetHL(bool hl)
        {
            this.hl = hl;
			
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Debug.Log("drag begin");
        }

        public void OnDrag(PointerEventData eventData)
        {
            Debug.Log("drag ");
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Debug.Log("drag end");
        }


        /// <summary>
        /// letter keeps the original case; only the displayed text is uppercased.
        /// </summary>
        public void SetLetter(char c)
        {
            letter = c;
            text.text = c.ToString().ToUpper();
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
