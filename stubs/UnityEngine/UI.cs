/*
 * Stand-in for the Unity engine's UI, events and event system (not the engine): texts, images,
 * buttons with persistent and code listeners, a scroll view, a horizontal layout group and the
 * pointer handler interfaces, which the host calls (Host.Click, Host.Pointer, Host.Drag).
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Only two values, with MiddleCenter first, so a default alignment is MiddleCenter here; in
    /// Unity, whose enum has nine values, it is UpperLeft.
    /// </summary>
    public enum TextAnchor
    {
        MiddleCenter,
        MiddleRight,
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { Host.Layout(); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A listener the scene holds: copied with its object, target remapped.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>The editor's part: a listener saved with the scene or prefab, with an optional fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        protected void InvokePersistent(object dynamicArgument)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null) continue;
                Host.Send(call.target, call.methodName, (object)call.argument ?? dynamicArgument);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Calls only the persistent listeners: this stub has no AddListener, while Unity's
        /// UnityEvent&lt;T0&gt; also takes code listeners.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        float m_FillAmount = 1;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0, 1); }
        }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Does nothing here; in Unity it makes the button the event system's selected object.
        /// </summary>
        public void Select() { }
    }

    public class ScrollRect : Behaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
    }
}
