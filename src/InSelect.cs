/*
 * Hides the select object when the pointer leaves this element, and also on every frame in which
 * the pointer is over no UI at all. Nothing here ever shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InSelect : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public GameObject select;
    void Start()
    {

    }

    public void OnPointerEnter (PointerEventData eventData)
    {

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        select.SetActive(false);
    }

    void Update()
    {
        if (!UIUtilities.IsCursorOnUI())
        {
            select.SetActive(false);
        }
    }
}
