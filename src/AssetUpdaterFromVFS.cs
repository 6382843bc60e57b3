/*
 * Fills sprites, animator controllers and materials at startup by looking assets up by name
 * through a VFS. Start first builds the VFS search locations. When an ABManager instance exists,
 * these are a language path and the root. Otherwise they are per-challenge folders built from
 * slug. Start then walks files and assigns each loaded asset to that entry's target.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AssetUpdaterFromVFS : MonoBehaviour
{
    public string slug;
    public FileTypeVfs[] files;
    private VFS vfs;

    // Start is called before the first frame update
    void Start()
    {
        vfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            // With an ABManager present, slug is never read. The locations are the upper-case
            // language folder, then the root.
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
        }
        else 
        {
            // Without an ABManager a slug is required. An empty one logs an error and returns
            // before any file entry is touched.
            if (string.IsNullOrEmpty(slug))
            {
                Debug.LogError("<AssetUpdaterFromVFS> Please Input SLUG");
                return;
            }
            string[] slugs = { slug };
            // A slug such as a,b yields two slugs, and each gets the same eleven folders. Spaces
            // next to commas are kept as part of the slug.
            if (slug.Contains(","))
            {
                slugs = slug.Split(',');
            }    
            foreach (string slugE in slugs)
            {
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/images/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/ui/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/texture/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/textures/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/Bubbles/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/animators/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/sprite/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/sprites/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/CompanionRoom/");
                vfs.AddLocation("AssetBundle/Challenges/" + slugE + "/" + DataController.lang.ToString().ToUpper() + "/");
            }
        }

        // Each entry fills only its first non-null target, checked in the order image, animator,
        // renderer, meshRenderer, skinnedMeshRenderer, material. MeshRenderer and
        // SkinnedMeshRenderer derive from Renderer, so an entry with renderer set never reaches
        // the next two branches.
        foreach (FileTypeVfs file in files)
        {
            if (file.image != null)
            {
                file.image.sprite = vfs.Get<Sprite>(file.assetName);
            }
            else if (file.animator != null)
            {
                file.animator.runtimeAnimatorController = vfs.Get<RuntimeAnimatorController>(file.assetName);
            }
            else if (file.renderer != null)
            {
                file.renderer.material = vfs.Get<Material>(file.assetName);
            } else if (file.meshRenderer != null)
            {
                file.meshRenderer.material = vfs.Get<Material>(file.assetName);
            }
            else if (file.skinnedMeshRenderer != null)
            {
                file.skinnedMeshRenderer.material = vfs.Get<Material>(file.assetName);
            }
            else if (file.material != null)
            {
                // The entry's own material reference is replaced by the loaded material. That
                // material's main texture is then set when materialTexture names one.
                file.material = vfs.Get<Material>(file.assetName);
                if (!String.IsNullOrEmpty(file.materialTexture))
                {
                    file.material.mainTexture = vfs.Get<Texture>(file.materialTexture);
                }

            }
        }
    }
}

/// <summary>
/// One asset name plus the object to receive it. Set one target field only, because Start uses just
/// the first non-null one.
/// </summary>
[System.Serializable]
public class FileTypeVfs
{
    public string assetName;
    public Image image;
    public Animator animator;
    public Material material;
    public String materialTexture;
    public Renderer renderer;
    public MeshRenderer meshRenderer;
    public SkinnedMeshRenderer skinnedMeshRenderer;
}
