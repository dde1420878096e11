// Stand-in for Unity's rendering, art assets and immediate-mode GUI: plain state, nothing is drawn.
// GUILayout.Label records the labels of the latest frame that drew any in GUILayout.Drawn.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Vector2 mainTextureOffset = Vector2.zero;
        public Vector2 mainTextureScale = Vector2.one;
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (ids) return ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
        }
    }

    public sealed class Sprite : Object { public Sprite() { } }
    public sealed class Font : Object { public Font() { } }

    public class Renderer : Component
    {
        bool instanced;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material sharedMaterial = new Material();
        /// <summary>As in Unity, the first read makes this renderer's own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                // The copy keeps the source's name unchanged, whereas Unity names an instanced
                // material with an " (Instance)" suffix.
                if (!instanced) { sharedMaterial = sharedMaterial is null ? new Material() : new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, Vector3.forward };
        public float startWidth = 1, endWidth = 1;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < positions.Length) positions[index] = position;
            else Debug.LogError("LineRenderer.SetPosition index out of bounds!");
        }
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] newPositions) => Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
        public int GetPositions(Vector3[] result)
        {
            var n = Math.Min(result.Length, positions.Length);
            Array.Copy(positions, result, n);
            return n;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public AnimationCurve widthCurve = new AnimationCurve();
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;
    }

    public sealed class GUILayoutOption { }

    public class GUILayout
    {
        static int frame = -1;
        /// <summary>Stand-in record: the labels drawn in the latest frame that drew any, in order.</summary>
        public static readonly List<string> Drawn = new List<string>();
        static GUILayout() => Engine.OnReset += () => { Drawn.Clear(); frame = -1; };
        /// <summary>
        /// Label draws nothing and works outside OnGUI here, where Unity raises an error for GUI
        /// calls made outside OnGUI.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options)
        {
            if (frame != Time.frameCount) { Drawn.Clear(); frame = Time.frameCount; }
            Drawn.Add(text);
        }
    }
}
