using UnityEngine;

[ExecuteInEditMode]
public class PostProcessCamera : MonoBehaviour
{
   // Our Post Processing material
   public Material postProcessMaterial;

   // OnRenderImage is called after all rendering is complete to render image
   void OnRenderImage(RenderTexture source, RenderTexture destination)
   {
		// With no material, the frame is still copied unchanged, because skipping the Blit would
		// leave the destination unwritten.
		if (postProcessMaterial != null)
		{
			//Use point filtering for the pixel lookup
			source.filterMode = FilterMode.Point;

			// Copy the source Render Texture to the destination Render Texture, applying the material along the way
			Graphics.Blit(source,destination,postProcessMaterial);
		}
		else
		{
			Graphics.Blit(source,destination);
		}
   }
}
