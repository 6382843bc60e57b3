/*
 * Builds a flat, vertex-colored strip mesh from a Gradient's color keys, plus the helpers a
 * subclass uses to decide when to rebuild it. CreateMesh fills in a default sky gradient when none
 * is set, lays out two vertices per key, and stores a copy of the gradient in cacheGradient.
 * GradientSkyObject compares the live gradient with that copy each frame using
 * IsColorKeyApproxEqual and calls CreateMesh again on a change. CreateMeshRenderer turns off
 * shadow and probe work on a renderer.
 */
using UnityEngine;

namespace Talteto
{
	public class GradientSkyCommon : MonoBehaviour
	{
        public Gradient gradient;

        //We will compare it to the origin gradient every frame to check if user updated the gradient.
        [HideInInspector] public Gradient cacheGradient;

        protected virtual Mesh CreateMesh()
        {
            if (gradient == null)
            {
                CreateDefaultGradient();
            }

            float width = 1;
            float height = 1;

            //Set the Mesh: 
            Mesh mesh = new Mesh();

            //Count how many vertices we need:
            int vCount = gradient.colorKeys.Length * 2;
            Vector3[] vertices = new Vector3[vCount];
            Vector3[] normals = new Vector3[vCount];
            Vector2[] uvs = new Vector2[vCount];
            Color[] colors = new Color[vCount];

            // Each key becomes a row of two vertices at x = ±0.5 and y = time - 0.5, so keys at 0,
            // 0.5 and 1 give rows at -0.5, 0 and 0.5 in a unit square. Both vertices take the
            // key's color, and colors are blended between rows.
            for (int i = 0; i < gradient.colorKeys.Length; i++)
            {
                //Left:
                vertices[i * 2] = new Vector3(-width / 2, gradient.colorKeys[i].time - height / 2, 0);
                //Right:
                vertices[i * 2 + 1] = new Vector3(width / 2, gradient.colorKeys[i].time - height / 2, 0);

                // Normals face -z, the side the triangles below are wound to face.
                normals[i * 2] = -Vector3.forward;
                normals[i * 2 + 1] = -Vector3.forward;

                uvs[i * 2] = new Vector3(0, gradient.colorKeys[i].time);
                uvs[i * 2 + 1] = new Vector3(1, gradient.colorKeys[i].time);

                colors[i * 2] = gradient.colorKeys[i].color;
                colors[i * 2 + 1] = gradient.colorKeys[i].color;
            }

            mesh.vertices = vertices;


            //Triangle array:
            int[] triangles = new int[gradient.colorKeys.Length * 6];

            // One band per pair of neighbouring keys, made of two triangles: left-low, left-high,
            // right-low and left-high, right-high, right-low. Seen from -z these run clockwise,
            // Unity's front-face winding.
            for (int i = 0; i < gradient.colorKeys.Length - 1; i++)
            {
                triangles[i * 6] = i * 2;
                triangles[i * 6 + 1] = i * 2 + 2;
                triangles[i * 6 + 2] = i * 2 + 1;
                triangles[i * 6 + 3] = i * 2 + 2;
                triangles[i * 6 + 4] = i * 2 + 3;
                triangles[i * 6 + 5] = i * 2 + 1;
            }

            mesh.triangles = triangles;
            mesh.normals = normals;
            mesh.uv = uvs;
            mesh.colors = colors;


            // A separate Gradient holding copies of the keys, so later edits to gradient show up
            // as differences against it.
            cacheGradient = new Gradient();
            GradientColorKey[] colorKey = gradient.colorKeys;
            GradientAlphaKey[] alphaKey = gradient.alphaKeys;
            cacheGradient.SetKeys(colorKey, alphaKey);

            //Format the mesh:
            return mesh;
        }


        //Default gradient (like blue Hollywood sky gradient)
        protected virtual void CreateDefaultGradient()
        {
            gradient = new Gradient();
            GradientColorKey[] gck = new GradientColorKey[3];
            gck[0].color = new Color(209f / 256, 230f / 256, 247f / 256);
            gck[0].time = 0.0F;
            gck[1].color = new Color(93f / 256, 180f / 256, 253f / 256);
            gck[1].time = 0.5F;
            gck[2].color = new Color(2f / 256, 2f / 256, 62f / 256);
            gck[2].time = 1.0F;
            GradientAlphaKey[] gak = new GradientAlphaKey[2];
            gak[0].alpha = 1.0F;
            gak[0].time = 0.0F;
            gak[1].alpha = 1.0F;
            gak[1].time = 1.0F;
            gradient.SetKeys(gck, gak);
        }


        /// <summary>
        /// Keys match when time and each of r, g and b differ by at most 0.01: times 0.5 and 0.505
        /// match, reds 0.2 and 0.215 do not. Alpha is never compared.
        /// </summary>
        protected virtual bool IsColorKeyApproxEqual(GradientColorKey _colorKey1, GradientColorKey _colorKey2)
        {
            //Our time must be approx equal:
            if (Mathf.Abs(_colorKey1.time - _colorKey2.time) > 0.01f)
            {
                return false;
            }

            if (Mathf.Abs(_colorKey1.color.r - _colorKey2.color.r) > 0.01f)
            {
                return false;
            }

            if (Mathf.Abs(_colorKey1.color.g - _colorKey2.color.g) > 0.01f)
            {
                return false;
            }

            if (Mathf.Abs(_colorKey1.color.b - _colorKey2.color.b) > 0.01f)
            {
                return false;
            }

            return true;
        }

        protected virtual void CreateMeshRenderer(Transform _transform = null)
        {
            // Defaults to this object's transform; the target must carry a MeshRenderer, or the
            // writes below throw.
            if (_transform == null)
            {
                _transform = this.transform;
            }
            MeshRenderer meshRenderer = _transform.GetComponent<MeshRenderer>();

            //We do not need any shadow stuff so turn it off:
            meshRenderer.allowOcclusionWhenDynamic = false;
            meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            meshRenderer.receiveShadows = false;
            meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
            meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
        }
	}
}
