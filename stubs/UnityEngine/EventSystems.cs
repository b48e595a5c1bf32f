// Stand-in for the Unity engine: UnityEngine.EventSystems.
using System;

namespace UnityEngine.EventSystems;

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

public class BaseEventData
{
    /// <summary>
    /// The event system argument is ignored in this stub, unlike Unity, which keeps it on the event
    /// data.
    /// </summary>
    public BaseEventData(EventSystem eventSystem) { }
}

public class PointerEventData : BaseEventData
{
    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    public Vector2 position { get; set; }
    public GameObject pointerEnter { get; set; }
}

public struct RaycastResult
{
    public GameObject gameObject;
}

public class EventSystem : MonoBehaviour
{
    public static EventSystem current { get; set; }

    // Host-only: the object under the pointer.
    [NonSerialized] public GameObject pointerOver;

    void Awake() => current = this;
    void OnEnable() => current = this;
    void OnDestroy() { if (ReferenceEquals(current, this)) current = null; }

    public bool IsPointerOverGameObject() => pointerOver != null && pointerOver.activeInHierarchy;
    /// <summary>
    /// The pointer id is ignored in this stub, and the answer comes from the host-set pointerOver.
    /// Unity asks the current input module about that pointer's raycast.
    /// </summary>
    public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();
}

public static class ExecuteEvents
{
    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(d as PointerEventData);
    public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(d as PointerEventData);
    public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(d as PointerEventData);
    public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(d as PointerEventData);
    public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(d as PointerEventData);

    // Handler exceptions are printed, as Unity logs them.
    public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
    {
        if (target == null || !target.activeInHierarchy) return false;
        bool any = false;
        foreach (var c in target.GetComponents<Component>())
        {
            if (!(c is T handler) || c.m_destroyed || (c is Behaviour b && !b.enabled)) continue;
            any = true;
            try { functor(handler, eventData); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
        return any;
    }
}
