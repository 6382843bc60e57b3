// Stand-in for the UI Extensions asset's UI_InfiniteScroll: Init finds the ScrollRect and its items; nothing scrolls on its own.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class UI_InfiniteScroll : MonoBehaviour
    {
        protected ScrollRect _scrollRect;
        protected List<RectTransform> items = new List<RectTransform>();

        public void Init()
        {
            _scrollRect = GetComponent<ScrollRect>();
            items.Clear();
            if (_scrollRect == null || _scrollRect.content == null)
                return;
            for (int i = 0; i < _scrollRect.content.childCount; i++)
                items.Add(_scrollRect.content.GetChild(i) as RectTransform);
        }
    }
}
