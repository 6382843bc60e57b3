// Stand-in for the Procedural UI Image asset's ProceduralImage: an Image with a border width and a corner-radius modifier.
namespace UnityEngine.UI.ProceduralImage
{
    public class ProceduralImage : Image
    {
        [SerializeField]
        private float borderWidth;

        public float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }

        private ProceduralImageModifier Modifier
        {
            get { return GetComponent<ProceduralImageModifier>(); }
        }

        // Setting it swaps the modifier component on this GameObject for a new one of the given type.
        public System.Type ModifierType
        {
            get
            {
                ProceduralImageModifier modifier = Modifier;
                return modifier != null ? modifier.GetType() : null;
            }
            set
            {
                ProceduralImageModifier modifier = Modifier;
                if (modifier != null && modifier.GetType() == value)
                    return;
                if (modifier != null)
                    DestroyImmediate(modifier);
                if (value != null)
                    gameObject.AddComponent(value);
            }
        }
    }
}
