/*
 * Shows a tooltip panel with a label's text while the pointer is over this element, unless
 * JsonData.isChinese is set. Entering moves the panel to the element's height and widens it to
 * fit; leaving hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class TipsEnglish : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public GameObject tips;
    public Canvas canvas;
    public Text name;
    void Start()
    {
        tips.SetActive(false);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        tips.SetActive(false);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (JsonData.isChinese)
        {
            return;
        }
        tips.SetActive(true);
        Vector2 localPoint;
        // A null camera treats the position as a screen point, as on an overlay canvas; only y is
        // applied.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, this.transform.position, null, out localPoint))
        {
            tips.GetComponent<RectTransform>().anchoredPosition = new Vector2(tips.GetComponent<RectTransform>().anchoredPosition.x, localPoint.y);
        }
        tips.transform.Find("Name").GetComponent<Text>().text = name.text;
        // Adds 40 units of padding, so text with a preferred width of 120 makes a 160-wide panel.
        float width = tips.transform.Find("Name").GetComponent<Text>().preferredWidth + 40f;
        tips.GetComponent<RectTransform>().sizeDelta = new Vector2(width, tips.GetComponent<RectTransform>().sizeDelta.y);
    }
}
