// Stand-in for UnityEngine's Resources and TextAsset (headless): text assets are read from the Resources
// folder next to the program; sprites and audio clips are blank placeholders named by their path (there
// is no art); GameObjects are the prefabs the start registered with Host.RegisterPrefab.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> s_Placeholders = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// TextAsset: &lt;program folder&gt;/Resources/&lt;path&gt; with .json, .txt or as given (null if
        /// missing); Sprite / AudioClip: the placeholder for that path; GameObject: the registered prefab.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (type == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                foreach (string candidate in new[] { file + ".json", file + ".txt", file })
                {
                    if (File.Exists(candidate))
                    {
                        return (T)(Object)new TextAsset(File.ReadAllText(candidate)) { name = Path.GetFileName(path) };
                    }
                }
                return null;
            }
            if (type == typeof(GameObject))
            {
                return (T)(Object)Host.LoadPrefab(path);
            }
            if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                if (!s_Placeholders.TryGetValue((type, path), out Object asset))
                {
                    asset = type == typeof(Sprite) ? new Sprite(path) : (Object)new AudioClip(path, 0f);
                    s_Placeholders[(type, path)] = asset;
                }
                return (T)asset;
            }
            return null;
        }

        internal static void ClearCache()
        {
            s_Placeholders.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        internal TextAsset(string text)
        {
            this.text = text;
        }
    }
}
