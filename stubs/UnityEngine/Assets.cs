// Stand-in for Unity's assets: Resources.Load reads the Resources folder beside the build; TextAsset, Texture2D (size read from the image header) and Sprite.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// Only .txt and .csv text and .png images found on disk are loaded here, while Unity loads
        /// any asset packed from a Resources folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (cache.TryGetValue((path, typeof(T)), out var o)) return (T)o;
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object r = null;
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".txt", ".csv" })
                    if (r == null && File.Exists(f + ext)) r = new TextAsset(File.ReadAllText(f + ext)) { name = path };
            if (r == null && File.Exists(f + ".png"))
            {
                var tex = new Texture2D(8, 8) { name = path };
                tex.Load(File.ReadAllBytes(f + ".png"));
                if (typeof(T).IsAssignableFrom(typeof(Sprite))) r = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                else if (typeof(T).IsAssignableFrom(typeof(Texture2D))) r = tex;
                if (r != null) r.name = path;
            }
            if (r != null) cache[(path, typeof(T))] = r;
            return r as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // takes the size from a PNG or JPEG header; anything else gives Unity's 8x8 error image
        internal void Load(byte[] b)
        {
            width = height = 8;
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                {
                    int m = b[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        height = b[i + 5] << 8 | b[i + 6];
                        width = b[i + 7] << 8 | b[i + 8];
                        break;
                    }
                }
        }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        /// <summary>
        /// All arguments are ignored, so the sprite keeps no texture, rect or pivot, unlike Unity,
        /// where the sprite holds them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite();
    }
}
