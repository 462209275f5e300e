// Stand-in for Unity's UI types (Canvas, CanvasGroup, UnityEngine.UI Image/Text/Slider, UnityEngine.EventSystems
// EventSystem/BaseEventData, GUIStyle, RectOffset, FontStyle, TextAnchor): own code, only the members the game
// calls; nothing is drawn, the components only hold what scripts set and read.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// Here this derives from Component, so it has no enabled flag, whereas Unity's CanvasGroup is
    /// a Behaviour.
    /// </summary>
    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class GUIStyle
    {
        public bool richText { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public RectOffset margin { get; set; }
        public RectOffset border { get; set; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left; this.right = right; this.top = top; this.bottom = bottom;
        }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        Sprite _overrideSprite;
        float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        // As in Unity, reads give the sprite when no override is set.
        public Sprite overrideSprite
        {
            get { return _overrideSprite != null ? _overrideSprite : sprite; }
            set { _overrideSprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Slider : MonoBehaviour
    {
        float _value;

        // The default range 0..1.
        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }

        /// <summary>
        /// Here the system enabled last becomes current, and disabling it leaves none. In Unity,
        /// current stays the first enabled system and falls back to another enabled one.
        /// </summary>
        void OnEnable() { current = this; }

        void OnDisable()
        {
            if ((object)current == this) current = null;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
}
