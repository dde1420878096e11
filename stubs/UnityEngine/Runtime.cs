// Stand-in for Unity's Debug, Application, Screen, Input (touches and mouse set by the host), Camera (orthographic),
// Physics2D (a point test against BoxCollider2D bounds), LayerMask (a fixed table), SceneManager and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
        static void Write(object message, LogType type, string stack = "")
        {
            if (type != LogType.Log && type != LogType.Warning || Application.Verbose)
                Console.Error.WriteLine($"[{type}] {message}" + (Application.Verbose ? "\n" + stack : ""));
            Application.Report(message?.ToString(), stack ?? "", type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>Stand-in switch: print Log and Warning messages too.</summary>
        public static bool Verbose = Environment.GetEnvironmentVariable("UNITY_VERBOSE") == "1";
        internal static void Report(string condition, string stack, LogType type) => logMessageReceived?.Invoke(condition, stack, type);
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p.Length > 0 ? p
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dwarf-game");
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 and assignable here, unlike Unity, where Screen.width and height
        /// are read-only and report the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        /// <summary>The touches of this frame, set by the host.</summary>
        public static readonly List<Touch> Touches = new List<Touch>();
        public static int touchCount => Touches.Count;
        public static Touch GetTouch(int index) => Touches[index];
        public static Vector3 mousePosition { get; set; }
        public static readonly bool[] MouseDown = new bool[3];
        public static bool GetMouseButtonDown(int button) => MouseDown[button];
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public float orthographicSize = 5;
        public bool orthographic = true;
        float UnitsPerPixel => orthographicSize * 2 / Screen.height;
        /// <summary>
        /// orthographic is never read, so this mapping is always orthographic, unlike Unity, which
        /// uses a perspective projection when it is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Contains(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset = Vector2.zero;
        internal override bool Contains(Vector2 point)
        {
            var s = transform.lossyScale;
            var c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            return Math.Abs(point.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// direction and distance are ignored here. The hit is the first enabled collider on a
        /// masked layer that contains origin, unlike Unity, which returns the nearest hit along the
        /// ray.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = Engine.Live().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .FirstOrDefault(c => c.enabled && !c.destroyed && c.Contains(origin));
            return new RaycastHit2D { collider = hit };
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BlockController" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    public sealed class SerializeField : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } }
    public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene before returning and gives back a new operation with isDone false,
        /// unlike Unity, which loads in the background and sets isDone when the load ends.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
