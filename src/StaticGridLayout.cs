using UnityEngine;

/// <summary>
/// Grid arranged once, on demand: Arrange places the children, in sibling order, in a cols x rows
/// grid that fills this RectTransform (each child is anchored to its cell). Nothing is done per
/// frame, so children can be moved freely afterwards.
/// </summary>
public class StaticGridLayout : MonoBehaviour
{
    public int cols = 2;
    public int rows = 2;

    /// <summary>
    /// Gap around each cell, as a fraction of the cell.
    /// </summary>
    public float spacing = 0.05f;

    public void Arrange()
    {
        int c = Mathf.Max(cols, 1);
        int count = transform.childCount;
        // Too few rows for the children: add rows rather than overlap them.
        int r = Mathf.Max(rows, (count + c - 1) / c, 1);

        float cellW = 1f / c;
        float cellH = 1f / r;
        for (int i = 0; i < count; i++)
        {
            RectTransform child = transform.GetChild(i).GetComponent<RectTransform>();
            if (child == null)
                continue;

            int col = i % c;
            int row = i / c;
            child.anchorMin = new Vector2((col + spacing / 2) * cellW, 1f - (row + 1 - spacing / 2) * cellH);
            child.anchorMax = new Vector2((col + 1 - spacing / 2) * cellW, 1f - (row + spacing / 2) * cellH);
            child.offsetMin = Vector2.zero;
            child.offsetMax = Vector2.zero;
            child.localScale = Vector3.one;
        }
    }
}
