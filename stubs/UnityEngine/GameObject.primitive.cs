// Stand-in for UnityEngine.GameObject.CreatePrimitive and PrimitiveType: a GameObject with a mesh filter, renderer and the matching collider.
namespace UnityEngine
{
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public sealed partial class GameObject
    {
        // The mesh holds the corners of the primitive's box (its size as Unity builds it), which is what bounds read.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            Vector3 half;
            switch (type)
            {
                case PrimitiveType.Capsule: case PrimitiveType.Cylinder: half = new Vector3(0.5f, 1f, 0.5f); break;
                case PrimitiveType.Plane: half = new Vector3(5f, 0f, 5f); break;
                case PrimitiveType.Quad: half = new Vector3(0.5f, 0.5f, 0f); break;
                default: half = new Vector3(0.5f, 0.5f, 0.5f); break;
            }
            var corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
                corners[i] = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
            var mesh = new Mesh { name = type.ToString() };
            mesh.vertices = corners;
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>().sharedMesh = mesh; break;
            }
            return go;
        }
    }
}
