/*
 * Stand-in for Unity's rendering and audio components. An orthographic Camera with a target
 * texture draws each enabled SpriteRenderer on a layer in its culling mask as a filled disc,
 * localScale.x world units across, and never clears by itself; ReadPixels, GetPixels32 and GL.Clear
 * work on those pixels. AudioSource, ParticleSystem, Sprite, Shader and Material hold their values.
 */
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, where Unity returns null when no shader of that name
        /// exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing plays and isPlaying stays true until Stop, while Unity clears it when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum TextureFormat { RGB24 }

    public class Texture : Object
    {
        internal Color32[] pixels;

        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Copies the source rectangle of RenderTexture.active to destX, destY.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    // Pixels beyond the right or top edge of either texture are skipped silently,
                    // where Unity logs an out-of-bounds error.
                    if (sx < from.width && sy < from.height && dx < width && dy < height)
                    {
                        pixels[dy * width + dx] = from.pixels[sy * from.width + sx];
                    }
                }
            }
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            if (clearColor && RenderTexture.active != null)
            {
                Array.Fill(RenderTexture.active.pixels, (Color32)backgroundColor);
            }
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public int cullingMask = -1;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                {
                    if (c is Camera cam && cam.tag == "MainCamera" && Engine.IsLive(cam)) return cam;
                }
                return null;
            }
        }

        float aspect
        {
            get { return targetTexture != null ? (float)targetTexture.width / targetTexture.height : (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               centre.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize,
                               centre.z + position.z);
        }

        internal void Draw()
        {
            if (targetTexture == null) return;
            int w = targetTexture.width, h = targetTexture.height;
            float pixelsPerUnit = h / (2 * orthographicSize);
            Vector3 centre = transform.position;
            foreach (Component c in Engine.components)
            {
                if (!(c is SpriteRenderer sprite) || !sprite.enabled || !Engine.IsLive(sprite)) continue;
                if ((cullingMask & (1 << sprite.gameObject.layer)) == 0) continue;
                Vector3 p = sprite.transform.position;
                float px = w / 2f + (p.x - centre.x) * pixelsPerUnit, py = h / 2f + (p.y - centre.y) * pixelsPerUnit;
                float radius = sprite.transform.localScale.x / 2 * pixelsPerUnit;
                Color32 colour = sprite.color;
                for (int y = Math.Max(0, (int)(py - radius)); y < Math.Min(h, (int)(py + radius) + 1); y++)
                {
                    for (int x = Math.Max(0, (int)(px - radius)); x < Math.Min(w, (int)(px + radius) + 1); x++)
                    {
                        float dx = x + 0.5f - px, dy = y + 0.5f - py;
                        if (dx * dx + dy * dy <= radius * radius) targetTexture.pixels[y * w + x] = colour;
                    }
                }
            }
        }
    }
}
