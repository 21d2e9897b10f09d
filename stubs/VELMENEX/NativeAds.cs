// Stand-in for the oppo native-ad SDK (VELMENEX.SDK.oppo.mobad): ads come from the local list file named by
// NATIVE_ADS, one a line as title|desc|iconPath|imagePath|logoPath; images are placeholder Sprites.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace VELMENEX.SDK.oppo.mobad
{
    public class NativeData
    {
        public string title;
        public string desc;
        public string iconUrl;
        public string imgUrl;
        public string logoUrl;

        public void OnShow()
        {
            Debug.Log("Native ad shown: " + title);
        }

        public void OnClick()
        {
            Debug.Log("Native ad clicked: " + title);
        }
    }

    public static class Manager
    {
        static string listPath;
        static int next;

        /// <summary>
        /// The next line of the list (from the first again when NATIVE_ADS names another file); null when the
        /// file is missing or used up.
        /// </summary>
        public static NativeData GetNative()
        {
            string path = Environment.GetEnvironmentVariable("NATIVE_ADS");
            if (path != listPath)
            {
                listPath = path;
                next = 0;
            }
            if (string.IsNullOrEmpty(path) || File.Exists(path) == false)
            {
                return null;
            }
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim() != "").ToArray();
            if (next >= lines.Length)
            {
                return null;
            }
            string[] f = lines[next++].Split('|').Select(s => s.Trim()).Concat(Enumerable.Repeat("", 5)).ToArray();
            return new NativeData { title = f[0], desc = f[1], iconUrl = f[2], imgUrl = f[3], logoUrl = f[4] };
        }
    }

    public static class FileCache
    {
        public static void Get(string path, Action<Sprite> callback)
        {
            callback(Resources.Load<Sprite>(path));
        }
    }
}
