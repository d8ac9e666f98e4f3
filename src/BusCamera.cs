/*
 * Post-processes this camera's image through mat; when no material is set, nothing is written to
 * the destination.
 */
using UnityEngine;

public class BusCamera : MonoBehaviour
{
    public Material mat;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if(mat != null)
        {
            Graphics.Blit(source, destination, mat);
        }
    }
}
