/*
 * Image effect that reshapes the inversion slider into the material's "_Inversion" vector, then
 * blits the camera image through that material.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Invert")]
public class Invert : ImageEffectBase
{
    [Range(0,1)]public float inversion = 0f;
	void OnEnable () {
		
	}
	
	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		
		Vector4 v = new Vector4 (0,0,0,0);
		// At 0.5, x and y become 0.0625 and z about 0.71.
		v.x = Mathf.Pow(inversion,4);
        v.y = Mathf.Pow(inversion, 4);
        v.z = Mathf.Pow(inversion, 0.5f);
		
		
		material.SetVector ("_Inversion", v);
		
		
		Graphics.Blit (source, destination, material);
	}
}
