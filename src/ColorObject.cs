using System.Collections.Generic;
using UnityEngine;

namespace Colormix
{
    /// <summary>
    /// A colour of the colour-mixer activity: its name, its category, the value painted on screen
    /// and the two colours that mix into it (none for a primary colour).
    /// </summary>
    public class ColorObject
    {
        public enum ColorName
        {
            red,
            yellow,
            blue,
            green,
            orange,
            purple,
            red_orange,
            yellow_orange,
            yellow_green,
            blue_green,
            blue_purple,
            red_purple,
        }

        public enum ColorCategory
        {
            primary,
            secondary,
            tertiary,
        }

        public ColorName colorName;

        public ColorObject(ColorName colorName)
        {
            this.colorName = colorName;
        }

        internal ColorCategory GetCategory()
        {
            if (colorName <= ColorName.blue)
                return ColorCategory.primary;
            if (colorName <= ColorName.purple)
                return ColorCategory.secondary;
            return ColorCategory.tertiary;
        }

        public Color GetColor()
        {
            switch (colorName)
            {
                case ColorName.red: return new Color32(230, 30, 40, 255);
                case ColorName.yellow: return new Color32(255, 215, 0, 255);
                case ColorName.blue: return new Color32(20, 80, 200, 255);
                case ColorName.green: return new Color32(40, 170, 60, 255);
                case ColorName.orange: return new Color32(255, 140, 0, 255);
                case ColorName.purple: return new Color32(130, 50, 160, 255);
                case ColorName.red_orange: return new Color32(245, 85, 20, 255);
                case ColorName.yellow_orange: return new Color32(255, 180, 0, 255);
                case ColorName.yellow_green: return new Color32(155, 200, 30, 255);
                case ColorName.blue_green: return new Color32(0, 150, 140, 255);
                case ColorName.blue_purple: return new Color32(80, 60, 180, 255);
                default: return new Color32(190, 40, 110, 255);
            }
        }

        /// <summary>
        /// The colour's name, which is also its text and audio key, e.g. "red_orange". With lower
        /// set it is lower-cased; the names are already lower case.
        /// </summary>
        public string GetColorName(bool lower = false)
        {
            string n = colorName.ToString();
            return lower ? n.ToLower() : n;
        }

        /// <summary>
        /// The two colours that mix into this one, e.g. orange is red and yellow.
        /// </summary>
        public IEnumerable<ColorName> GetMix()
        {
            switch (colorName)
            {
                case ColorName.green: return new[] { ColorName.yellow, ColorName.blue };
                case ColorName.orange: return new[] { ColorName.red, ColorName.yellow };
                case ColorName.purple: return new[] { ColorName.red, ColorName.blue };
                case ColorName.red_orange: return new[] { ColorName.red, ColorName.orange };
                case ColorName.yellow_orange: return new[] { ColorName.yellow, ColorName.orange };
                case ColorName.yellow_green: return new[] { ColorName.yellow, ColorName.green };
                case ColorName.blue_green: return new[] { ColorName.blue, ColorName.green };
                case ColorName.blue_purple: return new[] { ColorName.blue, ColorName.purple };
                case ColorName.red_purple: return new[] { ColorName.red, ColorName.purple };
                default: return new ColorName[0];
            }
        }
    }
}
