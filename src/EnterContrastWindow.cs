/*
 * Fills a comparison view from JsonData.contrastTexture each time it is enabled. OnEnable clears
 * the image, name and number slots, resets the first two images, then requests one picture per
 * entry from DownLoadManager. DownData fills the next free slot, tracked by step, as each callback
 * arrives. The pro and flo groups are shown depending on whether the entries carry a SampleName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnterContrastWindow : MonoBehaviour {
    /// <summary>
    /// Next slot for DownData to fill; OnEnable resets it so a reopened window starts again from
    /// slot 0.
    /// </summary>
    private int step = 0;

    public List<RawImage> contrastImgs = new List<RawImage>();
    public List<Text> names = new List<Text>();
    public List<Text> numbers = new List<Text>();
    private Dictionary<string, string> dirUrl = new Dictionary<string, string>();

    public List<GameObject> pro = new List<GameObject>();
    public List<GameObject> flo = new List<GameObject>();

    private void OnEnable()
    {
        BackBtn.pageState = PageState.duiBi;
        foreach (var item in this.contrastImgs)
        {
            item.texture = null;
            item.color = Color.white;
        }

        foreach (var item in this.names)
        {
            item.text = null;
        }

        foreach (var item in this.numbers)
        {
            item.text = null;
        }
        dirUrl.Clear();

        step = 0;
        // Only slots 0 and 1 are reset here, so contrastImgs needs at least two entries.
        contrastImgs[0].gameObject.transform.localScale = new Vector3(1, 1, 1);
        contrastImgs[1].gameObject.transform.localScale = new Vector3(1, 1, 1);
        contrastImgs[0].gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,0,0);
        contrastImgs[1].gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        foreach (var item in JsonData.contrastTexture)
        {
            // Only the first comma-separated part of OriginalImgUrl is fetched, with JsonData.IP
            // put in front.
            DownImage(JsonData.IP + item.Value.mt.OriginalImgUrl.Split(',')[0],item.Value.mt);
            dirUrl.Add(JsonData.IP + item.Value.mt.OriginalImgUrl.Split(',')[0] , item.Key);
            // Each entry sets both groups again, so the last entry in the loop decides which group
            // stays visible.
            if (item.Value.mt.SampleName != null)
            {
                foreach (var item2 in flo)
                {
                    item2.SetActive(false);
                }

                foreach (var item2 in pro)
                {
                    item2.SetActive(true);
                }
            }
            else
            {
                foreach (var item2 in flo)
                {
                    item2.SetActive(true);
                }

                foreach (var item2 in pro)
                {
                    item2.SetActive(false);
                }
            }   
        }
    }

    public void DownImage(string url,JsonData.MaterialModel mt)
    {
        DownLoadManager.Download(url, DownData,mt);
    }

    private void DownData(DownLoadManager.DownCache data)
    {
        // Slots fill in the order the callbacks arrive, so contrastTexture must not hold more
        // entries than the image, name and number lists have slots.
        contrastImgs[step].texture = data.tx;
        contrastImgs[step].SetNativeSize();
        // Scales the native size to 30 percent; for example, 1000 by 800 becomes 300 by 240.
        contrastImgs[step].rectTransform.sizeDelta = new Vector2(contrastImgs[step].rectTransform.sizeDelta.x * 0.3f, contrastImgs[step].rectTransform.sizeDelta.y * 0.3f);
        if (data.mt.SampleName != null)
        {
            if (JsonData.isChinese)
            {
                names[step].text = data.mt.SampleName;
            }
            else
            {
                names[step].text = data.mt.SampleName_English;
            }

            numbers[step].text = data.mt.SampleNumber;
        }
        else
        {
            if (JsonData.isChinese)
            {
                names[step].text = data.mt.ThreeclassName;
            }
            else
            {
                names[step].text = data.mt.ThreeclassName_English;
            }
            numbers[step].text = data.mt.PatternNumber;
        }
        
        step++;
    }
}
