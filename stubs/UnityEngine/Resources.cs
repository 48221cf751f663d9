// Stand-in for the Unity engine: Resources, reading the folder "Resources" beside the running assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Extensions tried for a path, in order; the loaded asset's kind follows the extension.
        private static readonly string[] s_Extensions = { ".prefab", ".txt", ".json", ".bytes", ".png", ".wav" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        internal static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string ext in s_Extensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (!File.Exists(file))
                {
                    continue;
                }
                Object asset = LoadFile(file, ext);
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        private static Object LoadFile(string file, string ext)
        {
            Object asset;
            if (s_Cache.TryGetValue(file, out asset) && asset)
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            switch (ext)
            {
                case ".prefab":
                    asset = PrefabLoader.Load(File.ReadAllText(file));
                    break;
                case ".png":
                    // A .png gives an empty Sprite with no image data, whereas Unity imports the
                    // picture, and Load without a type returns a Texture2D.
                    asset = new Sprite();
                    break;
                case ".wav":
                    // Only the clip's length is set, from the byte rate in the WAV header, while
                    // Unity decodes the samples.
                    byte[] wav = File.ReadAllBytes(file);
                    var clip = new AudioClip();
                    int byteRate = wav.Length >= 44 ? BitConverter.ToInt32(wav, 28) : 0;
                    clip.length = byteRate > 0 ? (wav.Length - 44) / (float)byteRate : 0f;
                    asset = clip;
                    break;
                default:
                    asset = new TextAsset(File.ReadAllBytes(file));
                    break;
            }
            asset.name = name;
            s_Cache[file] = asset;
            return asset;
        }
    }
}
