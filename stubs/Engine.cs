// Stands in for the Unity engine, which is not on these machines: frames in game time, coroutines,
// trigger contacts, input, settings, assets, scenes and the components the scripts use. Sounds,
// particles, animations, links and quitting are only recorded, to be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The host's call: each Frame runs one frame of deltaTime seconds of game time.
    public static class Engine
    {
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame(float deltaTime = 0.02f)
        {
            Time.time += deltaTime;
            Time.frameCount++;

            foreach (var behaviour in Live().Where(b => !b.started))
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }

            var colliders = Live().OfType<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders from b in colliders where a != b && a.Touches(b) select (a, b));

            foreach (var (a, b) in now.Except(touching))
            {
                a.gameObject.Send("OnTriggerEnter2D", b);
            }

            foreach (var (a, b) in touching.Except(now))
            {
                a.gameObject.Send("OnTriggerExit2D", b);
            }

            touching = now;

            foreach (var behaviour in Live().Where(b => b.started))
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update");
                }
            }

            foreach (var routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Time.frameCount > routine.frame && Time.time >= routine.at)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }

            Input.keysDown.Clear();
        }

        private static List<Behaviour> Live() =>
            GameObject.All().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        internal static Coroutine Step(Coroutine routine)
        {
            if (routine.routine.MoveNext())
            {
                routine.at = Time.time + ((routine.routine.Current as WaitForSeconds)?.seconds ?? 0);
                routine.frame = Time.frameCount;
                routines.Add(routine);
            }

            return routine;
        }
    }

    public static class Time
    {
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        // The keys the host presses for the next frame.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, unlike Unity, which keeps PlayerPrefs on disk
        /// between runs.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Registers an asset the host built; a prefab leaves the scene.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            (asset as GameObject)?.transform.Detach();
        }

        // A registered asset, or the sprite of the PNG at that path in the build's Resources folder.
        public static Object Load(string path)
        {
            if (!assets.ContainsKey(path) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                assets[path] = new Sprite { name = Path.GetFileName(path) };
            }

            return assets.GetValueOrDefault(path);
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Does nothing and returns void, unlike Unity, which returns an AsyncOperation and unloads
        /// assets no longer referenced.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static string openedURL;
        public static bool quit;

        public static void OpenURL(string url) => openedURL = url;

        public static void Quit() => quit = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int played;

        public void Play() => played++;
    }

    public class Animator : Behaviour
    {
        public string state;

        /// <summary>
        /// Only records the state name; layer and normalizedTime are ignored and no animation or
        /// animation event runs, unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        public int played;

        public void Play() => played++;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.All().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Returns the point unchanged, unlike Unity, which maps screen pixels to world space
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Moves the transform at once, unlike Unity, which moves the body in the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    // A box of the given size around its transform's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Removes every object that DontDestroyOnLoad does not keep; the host's sceneLoaded handler
        // then puts in the new scene's objects.
        public static void LoadScene(string sceneName)
        {
            // The scene is swapped and sceneLoaded raised before LoadScene returns, unlike Unity,
            // which finishes the load in the next frame.
            Transform.roots.RemoveAll(t => !t.gameObject.keep);
            active = new Scene(sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
