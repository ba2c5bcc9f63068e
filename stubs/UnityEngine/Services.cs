// Stand-in for the Unity engine, not the engine: the device, saved settings and the Resources
// folder, with only the members that the game, its example and its tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class SystemInfo
    {
        // There is no device.
        public static bool supportsVibration;
    }

    public static class Handheld
    {
        public static int vibrations { get; private set; }

        public static void Vibrate() => vibrations++;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class LayerMask
    {
        /// <summary>
        /// The engine's built-in layers, then the project's own from 8 on.
        /// </summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GroundFake" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Saved settings, written by Save to a file beside the binary and read back on the next run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static float GetFloat(string key, float defaultValue = 0.0f) =>
            Values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "\t" + pair.Value));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>
    /// Loads the files under the output's Resources folder by path, without their extension.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// A .txt gives a TextAsset, an image a Sprite, a .prefab a GameObject kept out of the loop;
        /// null where no file of that type is at the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = Path.GetExtension(file) switch
            {
                ".txt" => new TextAsset { text = File.ReadAllText(file) },
                ".png" => new Sprite(),
                ".prefab" => new GameObject(name),
                _ => null
            };
            if (asset is GameObject prefab)
            {
                Engine.MarkPrefab(prefab);
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => Load(path, typeof(T)) is T asset ? new[] { asset } : new T[0];
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
