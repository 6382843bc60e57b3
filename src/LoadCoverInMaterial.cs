/*
 * Downloads a cover image over HTTP and puts it on a renderer's material. SetInfo must run first
 * to build the URL from WelveLorInfo.URL_COVERS_CX_IMGS, the image name and ".jpg" and to store
 * the renderer; Begin then starts the download coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LoadCoverInMaterial : MonoBehaviour
{
    public string urlImagen;
    public Renderer quadRenderer;
    GameObject obj; 
    public void SetInfo(string nameImg, Renderer rr)
    {
        urlImagen = WelveLorInfo.URL_COVERS_CX_IMGS + nameImg + ".jpg";
        quadRenderer = rr;
        obj = obj; 

    }

    public void Begin()
    {
        StartCoroutine(DescargarYAplicarImagen());
    }
    IEnumerator DescargarYAplicarImagen()
    {
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(urlImagen);
        yield return www.SendWebRequest();

        // A failed request is only logged, and the material keeps its current texture.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError("Error al descargar la imagen: " + www.error);
        }
        else
        {
            Texture2D texturaDescargada = DownloadHandlerTexture.GetContent(www);
            // Renderer.material gives this renderer its own material instance, so other renderers
            // are unaffected.
            quadRenderer.material.mainTexture = texturaDescargada;
        }

    }
}
