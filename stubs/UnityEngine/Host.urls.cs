// Stands in for the system's browser and store (not Unity API): the URLs Application.OpenURL was asked to open.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Every URL opened so far, oldest first.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
    }
}
