using System.Collections.Generic;
using UnityEngine;

namespace Colormix
{
    /// <summary>
    /// The colours of the colour-mixer activity by category. Each colour exists once here, so the
    /// objects handed out can be compared with ==.
    /// </summary>
    public class ColorTypes
    {
        private List<ColorObject> colors = new List<ColorObject>();

        public ColorTypes()
        {
            foreach (ColorObject.ColorName n in System.Enum.GetValues(typeof(ColorObject.ColorName)))
                colors.Add(new ColorObject(n));
        }

        public ColorObject[] GetPrimaryColors()
        {
            return GetColors(ColorObject.ColorCategory.primary);
        }

        public ColorObject[] GetSecondaryColors()
        {
            return GetColors(ColorObject.ColorCategory.secondary);
        }

        public ColorObject[] GetTertiaryColors()
        {
            return GetColors(ColorObject.ColorCategory.tertiary);
        }

        public ColorObject GetRandomColor(ColorObject.ColorCategory category)
        {
            ColorObject[] pool = GetColors(category);
            return pool[Random.Range(0, pool.Length)];
        }

        /// <summary>
        /// A new array each call, so a caller may reorder it.
        /// </summary>
        private ColorObject[] GetColors(ColorObject.ColorCategory category)
        {
            return colors.FindAll(c => c.GetCategory() == category).ToArray();
        }
    }
}
