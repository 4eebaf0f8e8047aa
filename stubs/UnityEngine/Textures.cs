// Stand-in for the Unity engine's textures and sprites: pixels kept in memory, no GPU. Not the
// engine.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32,
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }

        internal Color[] pixels;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Copies the source rect of RenderTexture.active to (destX, destY).
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
    }

    /// <summary>
    /// What a camera would have drawn is set with SetPixel.
    /// </summary>
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public static RenderTexture active { get; set; }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot };
    }
}
