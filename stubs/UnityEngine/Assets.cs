// Stand-in for the Unity engine: assets. Resources reads the data files of src/Resources (copied to the
// output folder as Resources/); any art asked for is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat
    {
        DXT1 = 10
    }

    public class Texture2D : Object
    {
        public readonly int width;

        public readonly int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D() : this(1, 1, TextureFormat.DXT1, false)
        {
        }
    }

    public class Sprite : Object
    {
        public Rect rect;

        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class TextAsset : Object
    {
        public string text = string.Empty;
    }

    public static class Resources
    {
        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>A TextAsset is the file Resources/&lt;path&gt;.* (null if there is none); anything else is a blank placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? string.Empty);
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
                return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }

        /// <summary>One asset for each file in the folder Resources/&lt;path&gt; (none if the folder is missing).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Folder, path);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                {
                    list.Add((T)Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)));
                }
            }
            return list.ToArray();
        }

        public static void UnloadUnusedAssets()
        {
        }
    }
}
