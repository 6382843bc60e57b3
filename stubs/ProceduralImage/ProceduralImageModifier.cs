// Stand-in for the Procedural UI Image asset's ProceduralImageModifier, the base of the modifier scripts, and its ModifierID attribute.
namespace UnityEngine.UI.ProceduralImage
{
    public abstract class ProceduralImageModifier : MonoBehaviour
    {
        public abstract Vector4 CalculateRadius(Rect imageRect);
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class ModifierID : System.Attribute
    {
        public ModifierID(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
