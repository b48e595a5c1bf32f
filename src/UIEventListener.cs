/*
 * Routes EventSystem pointer callbacks on one GameObject to assignable delegates. Get returns the
 * existing listener or adds one, so repeated calls share one component, and assigning onClick
 * replaces any earlier handler. Events arrive only when the scene has an EventSystem and the
 * object can receive raycasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click and hover delegates of one GameObject, added on demand by Get.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onHover;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onHover != null)
        {
            // onHover gets the object itself with true on enter and false on exit.
            onHover(gameObject, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onHover != null)
        {
            onHover(gameObject, false);
        }
    }
}
