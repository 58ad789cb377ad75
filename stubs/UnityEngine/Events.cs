// Stand-in for UnityEngine.Events (UnityEvent listeners) and UnityEngine.EventSystems (pointer and drag handlers, event data).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase { }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<Action<T0>> calls = new List<Action<T0>>();
        /// <summary>
        /// Listeners are plain Action delegates rather than Unity's UnityAction, and this stub
        /// gives no way to remove them, unlike Unity's RemoveListener.
        /// </summary>
        public void AddListener(Action<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public abstract class AbstractEventData { }
    public class BaseEventData : AbstractEventData { }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }
}
