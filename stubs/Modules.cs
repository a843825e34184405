// Stand-in for the Unity engine's modules (UnityEngine): input fed by the host, sphere raycasts,
// the camera, GUI textures and texts, sound that prints instead of playing, the animator's
// parameters, PlayerPrefs kept for the run, Resources and scene loading. Only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { F, S, Z }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The host sets the fields for the next frame; all but the tilt are cleared after it.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseHeld;
        static bool mouseUp;
        public static float mouseX, mouseY;
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && (mouseDown || mouseHeld);
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0;

        /// <summary>Ends the frame: a button that was down or held goes up on the next one.</summary>
        internal static void Clear()
        {
            keysDown.Clear();
            mouseUp = mouseDown || mouseHeld;
            mouseDown = mouseHeld = false;
            mouseX = mouseY = 0;
            touches = new Touch[0];
        }
    }

    public class Collider : Behaviour { }

    /// <summary>A sphere of the radius around its object.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal Vector3 center;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The physics step: colliders stand where their objects stood at the frame's start.</summary>
        internal static void Step()
        {
            foreach (var s in Engine.components.OfType<SphereCollider>()) s.center = s.transform.position;
        }

        /// <summary>The nearest active collider along the ray; one that the origin lies in or on is ignored.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float nearest = maxDistance;
            foreach (var s in Object.FindObjectsOfType<SphereCollider>().Where(s => s.enabled))
            {
                var toCenter = s.center - origin;
                float along = Vector3.Dot(toCenter, d), r2 = s.radius * s.radius;
                float off2 = Vector3.Dot(toCenter, toCenter) - along * along;
                if (toCenter.magnitude <= s.radius + 0.001f || along < 0 || off2 > r2) continue;
                float t = along - Mathf.Sqrt(r2 - off2);
                if (t > nearest) continue;
                nearest = t;
                hitInfo = new RaycastHit { point = origin + d * t, transform = s.transform };
            }
            return hitInfo.transform != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Texture : Object { }

    /// <summary>A picture on screen; its object's position is in the view's 0 to 1 space.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class Renderer : Behaviour { }

    public struct Rect
    {
        public float width, height;
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class AudioClip : Object { }

    /// <summary>The stand-in's speaker prints the name of each clip played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("(sound) " + clip?.name + (loop ? ", looping" : ""));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("(sound) " + clip?.name);
    }

    /// <summary>Keeps the parameters that scripts set, so that they read back.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved values, kept for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key) => saved.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => saved.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Resources
    {
        /// <summary>A blank prefab for a name that has a placeholder file in Resources/ beside the
        /// build, null for any other.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool there = Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0;
            return there ? Engine.MakeAsset(new GameObject(path)) : null;
        }
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static bool isMobilePlatform;
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.Load(name);
    }

    /// <summary>The screen's size in pixels, set by the host.</summary>
    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }
}
