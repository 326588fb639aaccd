// Stand-in for the Unity engine's assets: Resources, AssetBundle, WWW and the asset types. A
// TextAsset comes from a real file <dataPath>/Resources/<path>.bytes (or .txt, .json), null when
// there is none; any other asset (prefab, sprite, texture, clip, ...) is a blank placeholder named
// after the path's last part, but a prefab with a view file <path>.view holds just the UI objects
// that the file lists. Not Unity: just enough to run the project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public int width
        {
            // Every texture is 1 by 1, whatever it was loaded from.
            get { return 1; }
        }

        public int height
        {
            get { return 1; }
        }
    }

    public class RenderTexture : Texture
    {
    }

    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1,
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Font : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return (Shader)Assets.Placeholder(typeof(Shader), name);
        }
    }

    public class Material : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();

        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public bool HasProperty(string name)
        {
            // True only for colours set by SetColor, where Unity asks the shader; an unset colour
            // reads as transparent black.
            return colors.ContainsKey(name);
        }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    /// <summary>A blank clip: not looping, no length.</summary>
    public class AnimationClip : Object
    {
        public bool isLooping
        {
            get { return false; }
        }

        public float length
        {
            get { return 0f; }
        }
    }

    /// <summary>A blank clip of one second of silence.</summary>
    public class AudioClip : Object
    {
        public float length
        {
            get { return 1f; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset
        {
            get { return loaded; }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Assets.Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Assets.Load(path, typeof(T));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Always empty, where Unity returns every asset under the folder.
            return new T[0];
        }

        public static Object[] LoadAll(string path)
        {
            return new Object[0];
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest r = new ResourceRequest();
            // Loaded at once and finished before it is returned, where Unity's request completes
            // on a later frame.
            r.loaded = Assets.Load(path, typeof(T));
            r.Finish();
            return r;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }

    public struct Hash128
    {
    }

    /// <summary>A manifest that lists no bundles.</summary>
    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles()
        {
            return new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            return new string[0];
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return new Hash128();
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object[] loaded;

        public Object asset
        {
            get { return loaded.Length > 0 ? loaded[0] : null; }
        }

        public Object[] allAssets
        {
            get { return loaded; }
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle bundle;

        public AssetBundle assetBundle
        {
            get { return bundle; }
        }
    }

    /// <summary>A bundle file is not parsed: its assets are looked up as Resources are.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            // Any existing file gives a bundle named after it without being read, where Unity
            // gives null for a file that is not a bundle.
            return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.bundle = LoadFromFile(path);
            r.Finish();
            return r;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)Assets.Load(name, typeof(T));
        }

        public Object LoadAsset(string name)
        {
            return Assets.Load(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            return Assets.Load(name, type);
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name)
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            Object o = Assets.Load(name, type);
            r.loaded = o == null ? new Object[0] : new Object[] { o };
            r.Finish();
            return r;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            // Always empty, where Unity returns the bundle's assets.
            return new T[0];
        }

        public Object[] LoadAllAssets(Type type)
        {
            return new Object[0];
        }

        public Object[] LoadAllAssets()
        {
            return new Object[0];
        }

        public AssetBundleRequest LoadAllAssetsAsync<T>()
        {
            return LoadAllAssetsAsync(typeof(T));
        }

        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.loaded = new Object[0];
            r.Finish();
            return r;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    /// <summary>Reads a local file (a path or a file:// URL) at once; anything else is an error.</summary>
    public class WWW : IDisposable
    {
        private readonly byte[] data;
        private readonly string err;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
                data = File.ReadAllBytes(path);
            else
                err = "Couldn't open file " + path;
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
        {
            return new WWW(url);
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return err; }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return data == null ? string.Empty : Encoding.UTF8.GetString(data); }
        }

        public AssetBundle assetBundle
        {
            // Always null, where Unity gives the downloaded bundle.
            get { return null; }
        }

        public void Dispose()
        {
        }
    }

    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }

        public static bool CleanCache()
        {
            return true;
        }
    }

    /// <summary>The stand-in's asset rules (not a Unity type).</summary>
    internal static class Assets
    {
        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        private static string viewsFolder;
        private static HashSet<string> views;

        internal static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".bytes", ".txt", ".json" })
                {
                    string file = Path.Combine(Application.dataPath, "Resources", path + ext);
                    if (File.Exists(file))
                        return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                // With type Object a missing text file falls through to a GameObject placeholder,
                // so Resources.Load(path) never gives null here, unlike Unity, which gives null
                // for a path with no asset.
                if (type == typeof(TextAsset))
                    return null;
                type = typeof(GameObject);
            }
            return Placeholder(type, path);
        }

        internal static Object Placeholder(Type type, string path)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (placeholders.TryGetValue(key, out o) && o)
                return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                string view = Path.Combine(Application.dataPath, "Resources", path + ".view");
                GameObject go = File.Exists(view) ? FromView(name, view) : new GameObject(name, true, true);
                o = type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            placeholders[key] = o;
            return o;
        }

        /// <summary>A prefab with a view file holds only the UI objects it lists, one a line: the
        /// path under the prefab's root, then the full names of the object's components.</summary>
        private static GameObject FromView(string name, string file)
        {
            GameObject root = new GameObject(name, true, false);
            root.AddComponent(typeof(RectTransform));
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                Transform t = root.transform;
                foreach (string part in parts[0].Split('/'))
                {
                    Transform next = t.Find(part);
                    if (next == null)
                    {
                        GameObject child = new GameObject(part, true, false);
                        child.AddComponent(typeof(RectTransform));
                        next = child.transform;
                        next.SetParent(t, false);
                    }
                    t = next;
                }
                for (int i = 1; i < parts.Length; i++)
                    t.gameObject.AddComponent(typeof(Object).Assembly.GetType(parts[i], true));
            }
            return root;
        }

        /// <summary>Whether a prefab of that name has a view file: a placeholder does not make it
        /// up as a child, since the code loads it.</summary>
        internal static bool HasView(string name)
        {
            string folder = Path.Combine(Application.dataPath, "Resources");
            if (viewsFolder != folder)
            {
                viewsFolder = folder;
                views = new HashSet<string>();
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.view", SearchOption.AllDirectories))
                        views.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            return views.Contains(name);
        }
    }
}
