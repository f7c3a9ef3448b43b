// Stand-in for the Unity engine (Resources and the asset types Sprite, Texture, TextAsset,
// AudioClip), written for this project; not Unity's code. There is no art or sound: sprites and
// clips are blank named objects; text assets are read from files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly string _text;

        internal TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public static class Resources
    {
        // Same path, same blank asset (as Unity returns the same asset).
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string lastSegment = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = lastSegment } : null;
            }
            if (typeof(T) != typeof(Sprite) && typeof(T) != typeof(AudioClip))
            {
                return null;
            }
            string key = typeof(T).Name + ":" + path;
            if (!Loaded.TryGetValue(key, out Object asset))
            {
                asset = typeof(T) == typeof(Sprite) ? new Sprite { name = path } : (Object)new AudioClip { name = lastSegment };
                Loaded[key] = asset;
            }
            return (T)asset;
        }
    }
}
