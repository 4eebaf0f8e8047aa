/*
 * Copies a RenderTexture's pixels into a new RGBA32 Texture2D without mipmaps.
 */
using UnityEngine;

namespace Pelrano
{
	public static class ExtRenderTexture
	{
		public static Texture2D ToTexture2D(this RenderTexture renderTexture, bool compress = true)
		{
			Texture2D outputTex = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGBA32, false);
			// ReadPixels reads from the active render texture, so this must come first; it is not
			// restored afterwards.
			RenderTexture.active = renderTexture;

			outputTex.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
			// A true second argument makes the texture unreadable from the CPU after upload.
			outputTex.Apply(true, compress);

			return outputTex;
		}
	}
}
