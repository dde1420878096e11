// Stand-in for Unity's uGUI (UnityEngine.UI, UIBehaviour): Graphic/Image/Text/Button/Toggle/Outline as plain state.
// A click is the host invoking onClick of an active, enabled, interactable Button.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color graphicColor = Color.white;
        Material graphicMaterial;
        public virtual Color color { get => graphicColor; set => graphicColor = value; }
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// Reading material when none was set creates a new Material for this Graphic and keeps it
        /// in this stub, unlike Unity, which returns the shared default material.
        /// </summary>
        public virtual Material material { get => graphicMaterial ?? (graphicMaterial = new Material()); set => graphicMaterial = value; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        string content = "";
        public virtual string text { get => content; set => content = value ?? ""; }
        public Font font;
        public int fontSize = 14;
        public int resizeTextMaxSize = 40;
        /// <summary>Stand-in: one fontSize per line, no wrapping.</summary>
        public virtual float preferredHeight => content.Length == 0 ? 0 : content.Split('\n').Length * fontSize;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        /// <summary>Setting a new value tells onValueChanged, as in Unity.</summary>
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }

    public class Shadow : BaseMeshEffect
    {
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Outline : Shadow { }
}
