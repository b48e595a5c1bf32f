/*
 * Changes a dropdown item's label colour on hover. The label turns white while the pointer is over
 * the item and goes back on exit to a fixed colour parsed from a hex string. The label is found by
 * the child name "Item Label" in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropDownItem : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    Text myText;
    void Start()
    {
        myText = transform.Find("Item Label").GetComponent<Text>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        myText.color = Color.white;

    }
    public void OnPointerExit(PointerEventData eventData)
    {

        Color _myColor;
        ColorUtility.TryParseHtmlString("#737173", out _myColor);
        myText.color = _myColor;
    }
}
