/*
 * Image effect that sends pixelWidth and pixelHeight to the material as "_PixelSize" and renders
 * the camera image through its first shader pass.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Pixelated")]
public class Pixelated : ImageEffectBase
{
    public float pixelWidth = 5;
    public float pixelHeight = 5;
    
    
    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		material.SetVector ("_PixelSize",new Vector4(pixelWidth,pixelHeight));
        Graphics.Blit(source, destination,material,0);
    }
}
