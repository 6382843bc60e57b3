// Stand-in for Unity's UnityEngine.UI layout groups (LayoutGroup, Horizontal/Vertical, Grid): while enabled, each frame they
// place their active children from the upper left, at the children's own sizes (a grid's cells at its cell size).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }

        // Unity lays out the canvas before it draws it, after the frame's updates.
        void LateUpdate()
        {
            var children = transform.Cast<Transform>().OfType<RectTransform>()
                .Where(c => c.gameObject.activeSelf && !(c.GetComponent<LayoutElement>()?.ignoreLayout ?? false)).ToList();
            Rect area = ((RectTransform)transform).rect;
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform child = children[i];
                Vector2 size = child.rect.size;
                Vector2 at = Place(i, ref size, area.width - padding.left - padding.right);
                child.anchorMin = child.anchorMax = new Vector2(0f, 1f);
                child.sizeDelta = size;
                child.anchoredPosition = new Vector2(padding.left + at.x + size.x * child.pivot.x, -(padding.top + at.y + size.y * (1f - child.pivot.y)));
            }
        }

        // Where the i-th child's upper left corner goes, from the padded upper left of the group (and its size, where the group sets it).
        protected abstract Vector2 Place(int i, ref Vector2 size, float width);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        float next;
        protected Vector2 Along(int i, float length)
        {
            if (i == 0) next = 0f;
            float at = next;
            next += length + spacing;
            return this is VerticalLayoutGroup ? new Vector2(0f, at) : new Vector2(at, 0f);
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override Vector2 Place(int i, ref Vector2 size, float width) => Along(i, size.x);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override Vector2 Place(int i, ref Vector2 size, float width) => Along(i, size.y);
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField]
        protected int m_ConstraintCount = 2;

        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }
        public Constraint constraint { get; set; }

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        // Row by row, as many cells a row as the group's width holds (or as its fixed column count says).
        protected override Vector2 Place(int i, ref Vector2 size, float width)
        {
            size = cellSize;
            int columns = constraint == Constraint.FixedColumnCount ? constraintCount : Mathf.Max(1, Mathf.FloorToInt((width + spacing.x) / (cellSize.x + spacing.x)));
            return new Vector2(i % columns * (cellSize.x + spacing.x), i / columns * (cellSize.y + spacing.y));
        }
    }
}
