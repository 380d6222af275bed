// Stand-in for the Unity engine: UnityEngine.Events, UnityEngine.EventSystems (pointer events the
// host sends to an object), UnityEngine.UI (Text, Image, Button, Toggle, Slider, InputField,
// Dropdown, ScrollRect, a plain text mesh with BaseMeshEffect) and UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> m_calls = new List<Delegate>();

        public void RemoveAllListeners() { m_calls.Clear(); }

        /// <summary>a listener whose target is inside a cloned tree follows the clone, as a scene-bound call does</summary>
        internal UnityEventBase cloneRemap(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in m_calls)
            {
                copy.m_calls.Add(d.Target is Object t && map.TryGetValue(t, out Object mt) ? Delegate.CreateDelegate(d.GetType(), mt, d.Method) : d);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public void Invoke()
        {
            foreach (Delegate d in m_calls.ToArray()) ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_calls.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped in this stub; Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerPress { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>the host's pointer: each event goes to the first object, from the target up, that handles it</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public static bool PointerDown(GameObject target) { return send<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e)); }
        public static bool PointerUp(GameObject target) { return send<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e)); }
        public static bool PointerExit(GameObject target) { return send<IPointerExitHandler>(target, (h, e) => h.OnPointerExit(e)); }

        /// <summary>a whole click: down, up, then click</summary>
        public static bool Click(GameObject target)
        {
            bool down = PointerDown(target);
            bool up = PointerUp(target);
            bool click = send<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e));
            return down || up || click;
        }

        private static bool send<T>(GameObject target, Action<T, PointerEventData> call) where T : class
        {
            if (target == null || !target.activeInHierarchy) return false;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (!(c is T h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                    handled = true;
                    PointerEventData e = new PointerEventData(current) { pointerPress = t.gameObject };
                    try
                    {
                        call(h, e);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
                if (handled) return true;
            }
            return false;
        }
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    /// <summary>quads of four vertices, as Unity's UI mesh</summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> m_verts = new List<UIVertex>();
        private readonly List<int> m_indices = new List<int>();

        public int currentVertCount { get { return m_verts.Count; } }
        public void Clear() { m_verts.Clear(); m_indices.Clear(); }
        private void AddTriangle(int a, int b, int c) { m_indices.Add(a); m_indices.Add(b); m_indices.Add(c); }
        public void SetUIVertex(UIVertex vertex, int i) { m_verts[i] = vertex; }

        public void AddUIVertexQuad(UIVertex[] quad)
        {
            int start = m_verts.Count;
            foreach (UIVertex v in quad) m_verts.Add(v);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        /// <summary>the triangle list: six vertices a quad</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_indices) stream.Add(m_verts[i]);
        }

        internal List<Vector3> positions() { return m_verts.ConvertAll(v => v.position); }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Stays null until set here; Unity's getter falls back to the default UI material.
        /// </summary>
        public Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }

        /// <summary>host side: the vertex positions the renderer would get, after every enabled mesh effect on the object</summary>
        public List<Vector3> GetMeshVertices()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                if (effect.enabled) effect.ModifyMesh(vh);
            }
            return vh.positions();
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        /// <summary>
        /// Glyph width and line height are fixed fractions of fontSize in this stub, so a size of
        /// 14 gives 8.4 and 16.1; Unity measures them from the font.
        /// </summary>
        private float charWidth { get { return fontSize * 0.6f; } }
        private float lineHeight { get { return fontSize * 1.15f; } }

        /// <summary>lines after wrapping at the rect's width</summary>
        private int lineCount()
        {
            float width = rectTransform != null ? rectTransform.rect.width : 0f;
            int perLine = width > 0 ? Math.Max(1, (int)(width / charWidth)) : int.MaxValue;
            int lines = 0;
            foreach (string line in (text ?? "").Split('\n')) lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
            return lines;
        }

        public float preferredHeight { get { return lineCount() * lineHeight; } }

        /// <summary>one quad a character, newlines included, laid left to right and line under line</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            int col = 0, row = 0;
            foreach (char ch in text ?? "")
            {
                float x = col * charWidth, y = -row * lineHeight;
                float w = ch == '\n' ? 0f : charWidth;
                UIVertex[] quad = new UIVertex[4];
                quad[0].position = new Vector3(x, y - fontSize, 0);
                quad[1].position = new Vector3(x, y, 0);
                quad[2].position = new Vector3(x + w, y, 0);
                quad[3].position = new Vector3(x + w, y - fontSize, 0);
                for (int i = 0; i < 4; i++) quad[i].color = color;
                vh.AddUIVertexQuad(quad);
                if (ch == '\n') { row++; col = 0; }
                else col++;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Here overrideSprite is the same field as sprite, so setting it replaces sprite; in Unity
        /// it is a separate slot that is shown in place of sprite while set, and sprite keeps its
        /// value.
        /// </summary>
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        /// <summary>
        /// Empty here; Unity resizes the rect to the sprite's native size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        internal readonly List<Toggle> m_toggles = new List<Toggle>();

        internal void notifyOn(Toggle on)
        {
            foreach (Toggle t in m_toggles.ToArray()) if (t != on && t.isOn) t.isOn = false;
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        private bool m_isOn;
        private ToggleGroup m_group;

        public ToggleGroup group
        {
            get { return m_group; }
            set
            {
                if (m_group != null) m_group.m_toggles.Remove(this);
                m_group = value;
                if (m_group != null) m_group.m_toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                // a clone carries its group without being in it yet, as Unity's joins in OnEnable
                if (m_group != null && !m_group.m_toggles.Contains(this)) m_group.m_toggles.Add(this);
                if (value && m_group != null) m_group.notifyOn(this);
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (m_isOn && m_group != null && !m_group.allowSwitchOff) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        private float m_value;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text { get; set; } = "";

        /// <summary>host side: what typing the text and leaving the field does</summary>
        public void TypeAndSubmit(string value)
        {
            if (!IsActive() || !IsInteractable()) return;
            text = value ?? "";
            onEndEdit.Invoke(text);
        }
    }

    public class Dropdown : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Only stored here; Unity's setter scrolls the content to that place.
        /// </summary>
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// A fixed scene named Main in this stub; Unity returns the scene that is loaded and
        /// active.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { name = "Main" }; }
    }
}
