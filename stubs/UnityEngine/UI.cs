// Stands in for the Unity engine's UI, video and event system: buttons, texts, images, video
// players, and the input modules that turn the pointer into button clicks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Where the button stands on the screen.
        /// </summary>
        public Rect rect;
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public enum FramePressState
        {
            Pressed,
            Released,
            PressedAndReleased,
            NotChanged
        }

        public Vector2 position;
        public Vector2 delta;
        public Vector2 scrollDelta;
        public InputButton button;
        public RaycastResult pointerCurrentRaycast;

        /// <summary>
        /// The object pressed, until the button is released.
        /// </summary>
        public GameObject pointerPress;

        /// <summary>
        /// Readies the data for a new frame; what lasts between frames, such as pointerPress, stays.
        /// </summary>
        public void Reset()
        {
        }
    }

    /// <summary>
    /// Each frame the first enabled input module on this object processes the pointer.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private void Update()
        {
            gameObject.GetComponents<BaseInputModule>().FirstOrDefault(m => m.enabled)?.Process();
        }

        /// <summary>
        /// The active buttons whose screen rectangle holds the pointer's position.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Button button in FindObjectsOfType<Button>().Where(b => b.rect.Contains(eventData.position)))
            {
                raycastResults.Add(new RaycastResult { gameObject = button.gameObject });
            }
        }
    }

    public abstract class BaseInputModule : MonoBehaviour
    {
        protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

        protected EventSystem eventSystem => GetComponent<EventSystem>();

        public abstract void Process();

        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates) => candidates.FirstOrDefault(r => r.gameObject != null);
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
        public const int kMouseMiddleId = -3;

        protected class MouseState
        {
            private readonly Dictionary<PointerEventData.InputButton, (PointerEventData.FramePressState state, PointerEventData data)> buttons = new();

            public void SetButtonState(PointerEventData.InputButton button, PointerEventData.FramePressState stateForMouseButton, PointerEventData data)
            {
                buttons[button] = (stateForMouseButton, data);
            }

            internal (PointerEventData.FramePressState state, PointerEventData data) Left => buttons[PointerEventData.InputButton.Left];
        }

        private readonly Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        private readonly MouseState m_MouseState = new MouseState();

        /// <summary>
        /// The pointer's data under this id; true when it was made by this call.
        /// </summary>
        protected bool GetPointerData(int id, out PointerEventData data, bool create)
        {
            if (m_PointerData.TryGetValue(id, out data) || !create)
            {
                return false;
            }
            m_PointerData[id] = data = new PointerEventData();
            return true;
        }

        protected void CopyFromTo(PointerEventData from, PointerEventData to)
        {
            to.position = from.position;
            to.delta = from.delta;
            to.scrollDelta = from.scrollDelta;
            to.pointerCurrentRaycast = from.pointerCurrentRaycast;
        }

        protected PointerEventData.FramePressState StateForMouseButton(int buttonId)
        {
            bool pressed = Input.GetMouseButtonDown(buttonId);
            bool released = Input.GetMouseButtonUp(buttonId);
            return pressed && released ? PointerEventData.FramePressState.PressedAndReleased
                : pressed ? PointerEventData.FramePressState.Pressed
                : released ? PointerEventData.FramePressState.Released
                : PointerEventData.FramePressState.NotChanged;
        }

        /// <summary>
        /// The real mouse; while the cursor is locked the pointer stands off screen, at (-1, -1).
        /// </summary>
        protected virtual MouseState GetMousePointerEventData(int id = 0)
        {
            GetPointerData(kMouseLeftId, out PointerEventData leftData, true);
            Vector2 position = Input.mousePosition;
            leftData.position = Cursor.lockState == CursorLockMode.Locked ? new Vector2(-1, -1) : position;
            eventSystem.RaycastAll(leftData, m_RaycastResultCache);
            leftData.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
            m_RaycastResultCache.Clear();
            m_MouseState.SetButtonState(PointerEventData.InputButton.Left, StateForMouseButton(0), leftData);
            return m_MouseState;
        }
    }

    public class StandaloneInputModule : PointerInputModule
    {
        /// <summary>
        /// A press keeps the button under the pointer; a release over that same button clicks it.
        /// </summary>
        public override void Process()
        {
            (PointerEventData.FramePressState state, PointerEventData data) = GetMousePointerEventData().Left;
            GameObject target = data.pointerCurrentRaycast.gameObject;
            if (state == PointerEventData.FramePressState.Pressed || state == PointerEventData.FramePressState.PressedAndReleased)
            {
                data.pointerPress = target;
            }
            if (state == PointerEventData.FramePressState.Released || state == PointerEventData.FramePressState.PressedAndReleased)
            {
                if (target != null && target == data.pointerPress)
                {
                    target.GetComponent<Button>().onClick.Invoke();
                }
                data.pointerPress = null;
            }
        }
    }
}
