/*
 * Pages material items for a collection view, showPage at a time. FreshScrollImage filters and
 * caches the items, sets the page count and shows page one, and the up, down and go buttons move
 * nowPage. UpdateImage has the Collection singleton reset its images, then asks it to download
 * each item on the page. No slot index is passed, so Collection only receives the page's items in
 * index order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageYangPinCollect : MonoSingleton<PageYangPinCollect>
{
    public int cout;
    /// <summary>
    /// Total page count, 0 when the last refresh kept no items; DownOnClick and SearchOnClick bound
    /// navigation by it.
    /// </summary>
    private int coutPage;
    public GameObject upBtn;
    public GameObject downBtn;
    public GameObject goBtn;
    public Text pageCount;
    public InputField inputPage;
    public int showPage;
    /// <summary>
    /// One-based; UpOnClick stops at 1 and DownOnClick at coutPage.
    /// </summary>
    private int nowPage = 1;
    public GameObject pages;
    public List<JsonData.MaterialModel> data = new List<JsonData.MaterialModel>();

    void Start()
    {
        UIEventListener.Get(upBtn.gameObject).onClick = UpOnClick;
        UIEventListener.Get(downBtn.gameObject).onClick = DownOnClick;
        UIEventListener.Get(goBtn.gameObject).onClick = SearchOnClick;
        // Stays hidden until UpdateImage runs.
        pages.SetActive(false);
    }

    private void UpOnClick(GameObject go)
    {
        if (nowPage < 2)
        {
            return;
        }
        // The "0/0" written by Init is overwritten once the new page is requested.
        Init();
        nowPage--;
        // Going from page 2 to page 1 passes (1-1)*showPage = 0.
        UpdateImage((nowPage-1)*showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void DownOnClick(GameObject go)
    {
        if (nowPage>=coutPage)
        {
            return;
        }
        Init();
        nowPage++;
        UpdateImage((nowPage-1)*showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void SearchOnClick(GameObject go)
    {
        if (inputPage.text.Length<1)
        {
            return;
        }
        // The typed page must be a whole number within 1..coutPage, or the click is ignored.
        if (!int.TryParse(inputPage.text, out int page) || page>coutPage || page <1)
        {
            return;
        }
        Init();
        // Typing 4 with showPage 12 starts at item 36.
        UpdateImage((int.Parse(inputPage.text)-1)*showPage);
        nowPage = int.Parse(inputPage.text);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        pageCount.text = "0/0";
    }

    public void FreshScrollImage(JsonData.ThreeData jsonData)
    {
        data.Clear();
        nowPage = 1;
        foreach (var t in jsonData.data)
        {
            if (t.ImgUrl != null && t.ImgUrl.Length > 5)
            {
                // Keys are JsonData.IP plus ImgUrl; an existing entry is left in place.
                if (!JsonData.cacheData.ContainsKey(JsonData.IP+t.ImgUrl))
                {
                    JsonData.cacheData.Add(JsonData.IP+t.ImgUrl,t);
                }
                data.Add(t);
            }
        }
        cout = data.Count;
        // An empty result drops the page count to 0 and clears the slots.
        if (cout < 1)
        {
            coutPage = 0;
            Init();
            UpdateImage(0);
            return;
        }
        if (cout%showPage == 0 && cout/showPage == 0)
        {
            pageCount.text = "1/" + 1;
            coutPage = 1;
        }
        else if (cout % showPage !=0)
        {
            // Any remainder adds a page: 25 items at showPage 12 give 25/12+1 = 3, while 24 items
            // give exactly 2 in the else branch.
            pageCount.text = "1/" + (data.Count/showPage+1);
            coutPage = data.Count / showPage + 1;
        }
        else
        {
            pageCount.text = "1/" + (data.Count/showPage);
            coutPage = data.Count / showPage;
        }
        UpdateImage(0);
    }

    public void UpdateImage(int step)
    {

        // Collection resets its images before the loop adds this page's downloads.
        MonoSingleton<Collection>.GetInstance().UpdateImageYangPin();
        for (int i = step; i < step + showPage; i++)
        {
            // The last page may be short: with step 24, showPage 12 and 25 items, only item 24 is
            // requested.
            if (i >= cout)
            {
                break;
            }
            MonoSingleton<Collection>.GetInstance().DownImageYangPin(JsonData.IP+data[i].ImgUrl,data[i]);
        }
        pages.SetActive(true);
    }
}
