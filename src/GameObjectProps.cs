using UnityEngine;

/// <summary>
/// Helpers that set a property on groups of objects: which one of a set of objects is shown, a
/// canvas group's visibility and input, and the layer of a whole hierarchy.
/// </summary>
public static class GameObjectProps
{
    public static class GameObjects
    {
        /// <summary>
        /// Shows only group[index] and hides the others, e.g. the panel of the current level.
        /// </summary>
        public static void SetActiveGroup(int index, GameObject[] group)
        {
            for (int i = 0; i < group.Length; i++)
            {
                if (group[i] != null)
                    group[i].SetActive(i == index);
            }
        }

        /// <summary>
        /// Hides every object of the group.
        /// </summary>
        public static void SetActiveGroup(GameObject[] group)
        {
            SetActiveGroup(-1, group);
        }
    }

    public static class CanvasGroups
    {
        /// <summary>
        /// Turns the group's input on or off. Its alpha becomes the given one, or 1 when active and 0
        /// when not if none is given, so (group, false, 1) keeps it visible but untouchable.
        /// </summary>
        public static void SetActive(CanvasGroup group, bool active, float alpha = -1f, bool ignoreParentGroups = false)
        {
            group.alpha = alpha >= 0f ? alpha : (active ? 1f : 0f);
            group.interactable = active;
            group.blocksRaycasts = active;
            group.ignoreParentGroups = ignoreParentGroups;
        }
    }

    public static class Layers
    {
        /// <summary>
        /// Puts the object and all its children on the layer, e.g. the layer a second camera renders.
        /// </summary>
        public static void SetLayerAllChildren(Transform root, int layer)
        {
            root.gameObject.layer = layer;
            foreach (Transform child in root)
                SetLayerAllChildren(child, layer);
        }

        public static void SetLayerAllChildren(GameObject root, int layer)
        {
            SetLayerAllChildren(root.transform, layer);
        }
    }
}
