// Plain stand-in for the Unity engine: objects without a renderer, with only the members that this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Makes a shallow field copy, unlike Unity, which creates a new engine object and clones a
        /// GameObject's whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)original.MemberwiseClone();
    }
    public class ScriptableObject : Object { }
    public class Component : Object { public GameObject gameObject; }
    public class MonoBehaviour : Component { }
    public class Renderer : Component { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public struct Color { public static readonly Color white; }

    public class Material : Object
    {
        public void SetColor(string name, Color value) { }
        public void SetFloat(string name, float value) { }
        public void SetTexture(string name, Texture value) { }
        /// <summary>
        /// Always gives null here, while Unity returns the texture set for that property.
        /// </summary>
        public Texture GetTexture(string name) => null;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
        /// <summary>
        /// Searches only this object's own components, unlike Unity, which also searches its
        /// children.
        /// </summary>
        public T GetComponentInChildren<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => components.OfType<T>().ToArray();
    }

    public class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using (var reader = new StreamReader(stream))
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    var parts = line.Split(' ');
                    var asset = (Object)Activator.CreateInstance(Type.GetType("UnityEngine." + parts[0]));
                    asset.name = parts[1];
                    bundle.assets.Add(asset);
                }
            return bundle;
        }
        public T LoadAsset<T>(string name) where T : Object => assets.OfType<T>().FirstOrDefault(a => a.name == name);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        public static T Load<T>(string path) where T : Object => prefabs.TryGetValue(path, out var prefab) ? prefab as T : null;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { On = 1 }
}
