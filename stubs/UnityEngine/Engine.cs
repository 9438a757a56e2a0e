// Stand-in for Unity's engine services that the game calls: time, application, screen, input, log,
// random numbers, resources, saved preferences, scenes, coroutine waits, animator, audio, camera,
// trigger colliders and the UI's screen points.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_dTime;

        /// <summary>The length of this frame: 1 / Application.targetFrameRate, or 1/60 while it is unset.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>Sends OnApplicationQuit and ends the host's loop.</summary>
        public static void Quit()
        {
            EngineLoop.SendToAll("OnApplicationQuit", null);
            EngineLoop.pIsQuit = true;
        }

        public static void LoadLevel(string _name)
        {
            EngineLoop.RequestScene(_name, null);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// Fixed at 1080 by 1920, whereas Unity reports the real window or display size.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        J,
    }

    public static class Input
    {
        /// <summary>What the host presses for the coming frame: a key, the mouse's left button down or up, where.</summary>
        public static KeyCode pKeyDown { get; set; }
        public static bool pMouseDown { get; set; }
        public static bool pMouseUp { get; set; }

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode _key)
        {
            return _key != KeyCode.None && _key == pKeyDown;
        }

        public static bool GetMouseButtonDown(int _button)
        {
            return _button == 0 && pMouseDown;
        }

        public static bool GetMouseButtonUp(int _button)
        {
            return _button == 0 && pMouseUp;
        }

        internal static void Clear()
        {
            pKeyDown = KeyCode.None;
            pMouseDown = false;
            pMouseUp = false;
        }
    }

    public static class Debug
    {
        public static void LogError(object _message)
        {
            Console.Error.WriteLine(_message);
        }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>From min to max, max left out.</summary>
        public static int Range(int _min, int _max)
        {
            return _max > _min ? s_random.Next(_min, _max) : _min;
        }

        /// <summary>
        /// Never gives max itself, whereas Unity's float Range includes it.
        /// </summary>
        public static float Range(float _min, float _max)
        {
            return _min + (float)s_random.NextDouble() * (_max - _min);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_dicAssets = new Dictionary<string, Object>();

        /// <summary>The host's asset at a path; a GameObject leaves the world and becomes a prefab.</summary>
        public static void Add(string _path, Object _asset)
        {
            s_dicAssets[_path] = _asset;
            GameObject obj = _asset as GameObject;
            if (obj != null)
            {
                EngineLoop.RemoveRoot(obj);
                EngineLoop.Sync(obj, true);
            }
        }

        public static Object Load(string _path)
        {
            Object asset;
            s_dicAssets.TryGetValue(_path, out asset);
            return asset;
        }

        public static T Load<T>(string _path) where T : Object
        {
            return Load(_path) as T;
        }

        public static T[] LoadAll<T>(string _path) where T : Object
        {
            List<T> assets = new List<T>();
            foreach (KeyValuePair<string, Object> pair in s_dicAssets)
            {
                if (pair.Key.StartsWith(_path + "/") && pair.Value is T)
                {
                    assets.Add((T)pair.Value);
                }
            }
            return assets.ToArray();
        }
    }

    /// <summary>Kept in memory, written by Save to a file in the user's local data folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_dicValues;

        private static Dictionary<string, string> pValues
        {
            get
            {
                if (s_dicValues == null)
                {
                    s_dicValues = new Dictionary<string, string>();
                    if (File.Exists(pPath))
                    {
                        foreach (string line in File.ReadAllLines(pPath))
                        {
                            string[] parts = line.Split('\t');
                            s_dicValues[parts[0]] = parts[1];
                        }
                    }
                }
                return s_dicValues;
            }
        }

        private static string pPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Program", "PlayerPrefs.txt"); }
        }

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(_key), out value) ? value : _defaultValue;
        }

        public static void SetInt(string _key, int _value)
        {
            pValues[_key] = _value.ToString();
        }

        public static string GetString(string _key, string _defaultValue = "")
        {
            string value;
            return pValues.TryGetValue(_key, out value) ? value : _defaultValue;
        }

        public static void SetString(string _key, string _value)
        {
            pValues[_key] = _value;
        }

        public static void DeleteAll()
        {
            pValues.Clear();
            Save();
        }

        /// <summary>
        /// The file is written only here and by DeleteAll; Unity also saves preferences on quit,
        /// which Application.Quit here does not.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pPath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in pValues)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(pPath, lines);
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float m_fSeconds;

        public WaitForSeconds(float _seconds)
        {
            m_fSeconds = _seconds;
        }
    }

    public class Animator : MonoBehaviour
    {
        internal string m_strTrigger;

        /// <summary>
        /// Only stores the name; no state machine or transition runs, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string _name)
        {
            m_strTrigger = _name;
        }
    }

    /// <summary>A clip of that length; the host's are blank placeholders.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string _name, float _length)
        {
            name = _name;
            length = _length;
        }
    }

    /// <summary>A loop plays until stopped, a one-shot ends after its clip's length.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        private bool m_bPlay;
        private double m_dStartTime;

        public bool isPlaying
        {
            get { return m_bPlay && clip != null && (loop || Time.s_dTime - m_dStartTime < clip.length); }
        }

        public void Play()
        {
            m_bPlay = true;
            m_dStartTime = Time.s_dTime;
        }

        public void Stop()
        {
            m_bPlay = false;
        }
    }

    /// <summary>A plain projection: the camera's own x and y at 20 pixels a unit, from the screen's centre.</summary>
    public class Camera : Component
    {
        public Vector3 WorldToScreenPoint(Vector3 _position)
        {
            // Ignores the field of view, orthographic size and real screen size that Unity's
            // projection uses.
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_position - transform.position);
            return new Vector3(Screen.width / 2f + local.x * 20, Screen.height / 2f + local.y * 20, local.z);
        }
    }

    /// <summary>A trigger box of that size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size;

        internal bool Contains(Vector3 _point)
        {
            // An upright, unscaled box centred on the position, unlike Unity's BoxCollider, which
            // applies its centre, rotation and scale.
            Vector3 offset = _point - transform.position;
            return Math.Abs(offset.x) <= size.x / 2 && Math.Abs(offset.y) <= size.y / 2 && Math.Abs(offset.z) <= size.z / 2;
        }
    }

    /// <summary>A UI object's world x, y are its screen point measured from the screen's centre.</summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera _camera, Vector3 _worldPoint)
        {
            // Ignores the camera and shifts by half the screen; Unity with a null camera returns
            // the world x and y unchanged.
            return new Vector2(_worldPoint.x + Screen.width / 2f, _worldPoint.y + Screen.height / 2f);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _camera, out Vector2 _localPoint)
        {
            // Always true and blind to the rect's rotation and scale, which Unity's version takes
            // into account.
            Vector2 rectPoint = WorldToScreenPoint(_camera, _rect.position);
            _localPoint = new Vector2(_screenPoint.x - rectPoint.x, _screenPoint.y - rectPoint.y);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string _sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineLoop.RequestScene(_sceneName, operation);
            return operation;
        }
    }
}
