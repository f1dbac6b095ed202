// Stand-in for Unity's UI (UnityEngine.UI), its event system (UnityEngine.EventSystems) and
// UnityEvents (UnityEngine.Events): components that hold their state and raise their events; nothing
// is drawn. The host delivers clicks and drags to the handler interfaces.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates UnityEngine.UI, its pointer-event interfaces and UnityEvents as plain holders of
    /// state. A click reaches a button or toggle only through OnPointerClick, and a toggle turned
    /// on switches off the others that share its group.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera enterEventCamera;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void OnEnable() { current = this; }
        /// <summary>The host's taps land on the 3D view, off the UI; its clicks carry no touch.</summary>
        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Unity projects the point through the camera onto the rectangle's plane and can return
        /// false. This stub ignores the camera, keeps x and y, takes z from the rectangle and
        /// always returns true.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public float fillAmount = 1; }
    public class RawImage : Graphic { public Texture texture; }
    public class InputField : MonoBehaviour { public string text = ""; }
    public class CanvasScaler : MonoBehaviour { public float matchWidthOrHeight; }
    public class GraphicRaycaster : MonoBehaviour { }
    public class ToggleGroup : MonoBehaviour { }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        /// <summary>Of the toggles in one group, one is on at a time.</summary>
        public ToggleGroup group;
        bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (value == m_IsOn) return;
                m_IsOn = value;
                if (value && group != null)
                    foreach (Toggle t in Host.objects.SelectMany(o => o.components).OfType<Toggle>().Where(t => t.group == group && t != this).ToList()) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData) { if (group == null || !m_IsOn) isOn = !isOn; }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData { public string text; }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;

        void Start() { if (options.Count > 0) captionText.text = options[m_Value].text; }

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = value;
                captionText.text = options[value].text;
                onValueChanged.Invoke(value);
            }
        }
    }
}
