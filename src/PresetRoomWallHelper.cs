using UnityEngine;

public class PresetRoomWallHelper : MonoBehaviour 
{
    /// 
    /// Gets the wall material, return null if not found
    /// 
    /// The wall material.
    public Material GetWallMaterial()
    {
        // Uses the first renderer found and gives its shared asset.
        Renderer wallRenderer = GetComponentInChildren<Renderer>();
        return wallRenderer != null ? wallRenderer.sharedMaterial : null;
    }
}
