using UnityEngine;

namespace Talteto
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    [ExecuteInEditMode]
    public class GradientSkyObject : GradientSkyCommon
    {
        [HideInInspector] public MeshFilter meshFilter;

        /// <summary>
        /// Runs when the component is added or reset in the Editor; meshFilter and cacheGradient
        /// are only set here, and Update relies on both.
        /// </summary>
        private void Reset()
        {
            CreateDefaultGradient();

            meshFilter = GetComponent<MeshFilter>();

            //Create the mesh:
            meshFilter.sharedMesh = CreateMesh();


            //MeshRenderer stuff:
            CreateMeshRenderer();

            //Assign a material:
            Material mat = new Material(Shader.Find("Custom/VertexColorObject"));
            GetComponent<MeshRenderer>().sharedMaterial = mat;

         

            //Scale it:
            transform.localScale = new Vector3(20, 10, 1);
        }

        /// <summary>
        /// Runs in edit mode too, so inspector edits rebuild the mesh live; the key count is
        /// compared first so the loop never indexes past cacheGradient's keys.
        /// </summary>
        void Update()
        {
            //Our length has been changed:
            if (gradient.colorKeys.Length != cacheGradient.colorKeys.Length)
            {
                meshFilter.sharedMesh = CreateMesh();
                return;
            }

            //Otherwise, check if they are equal:
            for (int i = 0; i < gradient.colorKeys.Length; i++)
            {
                if (IsColorKeyApproxEqual(gradient.colorKeys[i], cacheGradient.colorKeys[i]) == false)
                {
                    //Change mesh cause they are not approx equal: 
                    meshFilter.sharedMesh = CreateMesh();
                    return;
                }

            }
        }

    }
}
