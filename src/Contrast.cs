/*
 * Buttons for a comparison window. Clicking this object opens conWindos only when
 * JsonData.contrastTexture holds two or more entries. The cancel button clears that list, blanks
 * every image along with its SampleNumber and SampleName labels, and then raises
 * UIEvent.ContrastInit if anything has subscribed to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Contrast : MonoBehaviour
{
    public GameObject conWindos;
    public List<RawImage> contrastImgs = new List<RawImage>();
    public GameObject cancelContrast;
    GameObject contrastBtn;
    void Start()
    {
        contrastBtn = gameObject;
        UIEventListener.Get(contrastBtn.gameObject).onClick = EnterContrastOnClick;
        UIEventListener.Get(cancelContrast.gameObject).onClick = CancelContrastOnClick;
    }
    private void EnterContrastOnClick(GameObject go)
    {
        // With zero or one chosen sample, the click leaves the window closed.
        if (JsonData.contrastTexture.Count > 1)
        {
            conWindos.SetActive(true);
        }


    }
    private void CancelContrastOnClick(GameObject go)
    {
        JsonData.contrastTexture.Clear();
        foreach (var item in contrastImgs)
        {
            item.texture = null;
            item.transform.Find("SampleNumber").GetComponent<Text>().text = null;

            item.transform.Find("SampleName").GetComponent<Text>().text = null;
        }
        if (UIEvent.ContrastInit != null)
        {
            UIEvent.ContrastInit();
        }
    }

}
