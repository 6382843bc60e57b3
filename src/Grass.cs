/*
 * Scatters count copies of each layer's mesh over the surface of this object's mesh and merges
 * them into one mesh per layer. Start weights each triangle of the base mesh, gives it a share of
 * the count, and calls addPrimitive at random points inside it. addPrimitive orients one instance
 * along the interpolated normal, writes it into the obc-th slot of the per-layer arrays, then
 * increments obc. Finally one child object per layer receives those arrays and the layer's
 * material.
 */
using UnityEngine;

public class Grass : MonoBehaviour{
    public int count = 100;
    public Vector3 size = new Vector3(1, 1, 1);
    /// <summary>
    /// Blend used by Start when weighting triangles, from edge length (0) to cross-product area
    /// (1).
    /// </summary>
    public float ratio = 0.7f;

    [System.Serializable]
    public class Layer{
        public Mesh mesh;
        public Vector3 rot;
        public Vector3 scale;
        public Vector3 offset;
        public Material material;
    }

    Mesh me;
    Mesh[] mesh;
    Mesh base_mesh;

    /// <summary>
    /// Number of instances written so far; it selects the next slot in each per-layer array.
    /// </summary>
    int obc;
    Vector3[][] vertices;
    Vector3[][] normals;
    Color32[][] colors;
    Vector2[][] uvs;
    int[][] triangles;

    public Layer[] layers;

    /// <summary>
    /// N is the surface normal and p the surface point for one instance.
    /// </summary>
    void addPrimitive(Vector3 N, Vector3 p){
        Vector3 U, V;

        // this is what I want to add
        Vector3 Z = N;

        // A random spin about the instance's local z axis; the value goes straight into Mathf.Cos
        // and Mathf.Sin, which read it as radians.
        float angle = Random.Range(-180f, 180f);

        Matrix4x4 spin = new Matrix4x4();
        spin.SetColumn(0, new Vector4(Mathf.Cos(angle), Mathf.Sin(angle)));
        spin.SetColumn(1, new Vector4(-Mathf.Sin(angle), Mathf.Cos(angle)));
        spin.SetColumn(2, new Vector4(0, 0, 1, 0));
        spin.SetColumn(3, new Vector4(0, 0, 0, 1));





        V = Vector3.Cross(Z, new Vector3(0, 1, 0)); // first vector V, which is perpendicular when Z is not horizontal

        if(V.magnitude < 0.0001f){ // if so, every vector is parallel to V. Compute V as perpendicular to the horizontal direction instead.
            V = Vector3.Cross(Z, new Vector3(1, 0, 0));
        }
        V = Vector3.Normalize(V); // normalize V to make it unitary

        // U, V and Z form a frame: matrix maps local x, y and z onto U, V and Z and moves the
        // origin to p. Z keeps the length of N, so U and local z are scaled by it too.
        U = Vector3.Cross(V, Z);

        Matrix4x4 matrix = new Matrix4x4();
        matrix.SetColumn(0, new Vector4(U.x, U.y, U.z, 0));
        matrix.SetColumn(1, new Vector4(V.x, V.y, V.z, 0));
        matrix.SetColumn(2, new Vector4(Z.x, Z.y, Z.z, 0));
        matrix.SetColumn(3, new Vector4(p.x, p.y, p.z, 1));

        // The spin is applied in local space, before the frame.
        matrix = matrix * spin;

        for(int k = 0; k < mesh.Length; k++){

            // Each vertex is scaled by size component-wise, then by the layer's offset, rotation
            // and scale, and then placed by matrix.
            Matrix4x4 tr = Matrix4x4.TRS(layers[k].offset, Quaternion.Euler(layers[k].rot), layers[k].scale);

            for(int i = 0; i < mesh[k].vertices.Length; i++){
                // Instance obc owns slots obc*vertexCount onward; e.g. the third instance (obc 2)
                // of a 4-vertex mesh uses slots 8 to 11.
                vertices[k][obc * mesh[k].vertexCount + i] = matrix.MultiplyPoint(tr.MultiplyPoint(new Vector3(mesh[k].vertices[i].x * size.x, mesh[k].vertices[i].y * size.y, mesh[k].vertices[i].z * size.z)));
            }

            if(mesh[k].colors.Length != 0){
                for(int i = 0; i < mesh[k].vertices.Length; i++){
                    colors[k][obc * mesh[k].vertexCount + i] = new Color32((byte)(mesh[k].colors[i].r*255f), (byte)(mesh[k].colors[i].g*255f), (byte)(mesh[k].colors[i].b*255f), (byte)(mesh[k].colors[i].a*255f));
                }
            }

            // When a mesh has both colour arrays, colors32 overwrites the converted float colours.
            if(mesh[k].colors32.Length != 0){
                for(int i = 0; i < mesh[k].vertices.Length; i++){
                    colors[k][obc * mesh[k].vertexCount + i] = mesh[k].colors32[i];
                }
            }

            if(mesh[k].normals.Length != 0){
                for(int i = 0; i < mesh[k].vertices.Length; i++){
                    normals[k][obc * mesh[k].vertexCount + i] = matrix.MultiplyVector(mesh[k].normals[i]);
                }
            }

            if(mesh[k].uv.Length != 0){
                for(int i = 0; i < mesh[k].vertices.Length; i++){
                    uvs[k][obc * mesh[k].vertexCount + i] = mesh[k].uv[i];
                }
            }

            for(int i = 0; i < mesh[k].triangles.Length; i++){
                // Indices are shifted by the instance's vertex offset, so each triangle points
                // into its own block.
                triangles[k][i + obc * mesh[k].triangles.Length] = mesh[k].triangles[i] + obc * mesh[k].vertexCount;
            }
        }

        obc ++;
    }

    void Start(){
        base_mesh = GetComponent<MeshFilter>().mesh;

        mesh = new Mesh[layers.Length];
        for(int i = 0; i < layers.Length; i++){
            mesh[i] = layers[i].mesh;
        }

        vertices = new Vector3[mesh.Length][];
        normals = new Vector3[mesh.Length][];
        colors = new Color32[mesh.Length][];
        uvs = new Vector2[mesh.Length][];
        triangles = new int[mesh.Length][];

        // Arrays are sized for count instances. UV, normal and colour arrays are allocated only
        // when the layer mesh has that data; otherwise they stay null.
        for(int i = 0; i < mesh.Length; i++){
            vertices[i] = new Vector3[mesh[i].vertexCount * count];
            triangles[i] = new int[mesh[i].triangles.Length * count];

            if(mesh[i].uv.Length != 0)
                uvs[i] = new Vector2[mesh[i].vertexCount * count];

            if(mesh[i].normals.Length != 0){
                normals[i] = new Vector3[mesh[i].vertexCount * count];
            }
            if(mesh[i].colors.Length != 0 || mesh[i].colors32.Length != 0){
                colors[i] = new Color32[mesh[i].vertexCount * count];
            }
        }

        float totalArea = 0;
        for(int n = 0; n < base_mesh.triangles.Length/3; n++){
            Vector3 A = base_mesh.vertices[base_mesh.triangles[n*3]], 
            B = base_mesh.vertices[base_mesh.triangles[n*3+1]], 
            C = base_mesh.vertices[base_mesh.triangles[n*3+2]];

            // The weight lerps by ratio from the longer edge from A to the cross-product
            // magnitude, which is twice the area.
            float area = Mathf.Lerp(Mathf.Max((B-A).magnitude, (C-A).magnitude), Vector3.Cross(B-A, C-A).magnitude, ratio);
            totalArea += area;
        }

        for(int k = 0; obc < count && k < base_mesh.triangles.Length/3; k++){
            Vector3 A = base_mesh.vertices[base_mesh.triangles[k*3]], 
            B = base_mesh.vertices[base_mesh.triangles[k*3+1]], 
            C = base_mesh.vertices[base_mesh.triangles[k*3+2]];

            float area = Mathf.Lerp(Mathf.Max((B-A).magnitude, (C-A).magnitude), Vector3.Cross(B-A, C-A).magnitude, ratio);
            // Truncation can leave fewer than count instances; e.g. count 100 over three equal
            // triangles gives 33 each, 99 in total. Unfilled slots keep zero vertices and indices.
            int countForTris = (int)((float)count * area / totalArea);
            for(int i = 0, limit = countForTris; obc < count && i < limit; i++){
                // a is uniform in 0..1 and b in 0..1-a, so a+b+c = 1 and the point lies inside the
                // triangle.
                float a = Random.Range(0f, 1f);
                float b = Random.Range(0f, 1f -  a);
                float c = 1f - a - b;
                Vector3 position = base_mesh.vertices[base_mesh.triangles[k*3]] * a + base_mesh.vertices[base_mesh.triangles[k*3+1]] * b + base_mesh.vertices[base_mesh.triangles[k*3+2]] * c;
                // The normal uses the same weights and is not renormalised.
                Vector3 normal = base_mesh.normals[base_mesh.triangles[k*3]] * a + base_mesh.normals[base_mesh.triangles[k*3+1]] * b + base_mesh.normals[base_mesh.triangles[k*3+2]] * c;
                addPrimitive(normal, position);
            }
        }

        for(int i = 0; i < mesh.Length; i++){
            GameObject ob = new GameObject();
            ob.transform.localScale = new Vector3( 1, 1, 1 );
            ob.transform.SetParent(this.transform, false);
            ob.name = "Grass " + i;

            MeshFilter filter = ob.AddComponent<MeshFilter>();
            // Each layer gets its own child, named with the layer index and placed at zero local
            // position.
            filter.mesh = new Mesh();
            filter.mesh.vertices = vertices[i];
            filter.mesh.triangles = triangles[i];
            filter.mesh.colors32 = colors[i];
            filter.mesh.uv = uvs[i];
            filter.mesh.normals = normals[i];
            MeshRenderer render = ob.AddComponent<MeshRenderer>();
            render.material = layers[i].material;
            render.transform.SetParent(this.transform, false);
            render.transform.localPosition = new Vector3( 0, 0, 0 );
        }
    }

}
