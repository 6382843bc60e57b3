using UnityEngine;
using UnityEngine.UI;

namespace SoundPlayback
{
    /// <summary>
    /// One road segment of WordRoad, showing one word of the phrase.
    /// </summary>
    public class RoadWord : MonoBehaviour
    {
        public Text text;
    }
}
