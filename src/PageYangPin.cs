/*
 * Pages a filtered list of material items, showPage at a time. FreshScrollImage keeps the items
 * that have a usable image path, caches them, computes the page count and shows page one. The up,
 * down and go buttons then change nowPage and call UpdateImage with that page's first index.
 * UpdateImage asks YangPinControl to reset first, then hands each item on the page to
 * MainWindow.DownImageYangPin with its slot number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageYangPin : MonoSingleton<PageYangPin>
{
    /// <summary>
    /// Number of items kept by FreshScrollImage; UpdateImage never reads at or past this index.
    /// </summary>
    public int cout;
    private int coutPage;
    public GameObject upBtn;
    public GameObject downBtn;
    public GameObject goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Items per page, set in the Inspector; FreshScrollImage divides by it, so it must not be 0.
    /// </summary>
    public int showPage;
    /// <summary>
    /// One-based current page; FreshScrollImage puts it back to 1.
    /// </summary>
    private int nowPage = 1;
    public GameObject pages;
    public List<JsonData.MaterialModel> data = new List<JsonData.MaterialModel>();

    void Start()
    {
        UIEventListener.Get(upBtn.gameObject).onClick = UpOnClick;
        UIEventListener.Get(downBtn.gameObject).onClick = DownOnClick;
        UIEventListener.Get(goBtn.gameObject).onClick = SearchOnClick;
        // The pager stays hidden until the first UpdateImage call shows it.
        pages.SetActive(false);
    }

    private void UpOnClick(GameObject go)
    {
        if (nowPage < 2)
        {
            return;
        }
        // Init writes "0/0", and the line after UpdateImage replaces it with the new page.
        Init();
        nowPage--;
        // The first index is zero-based: on page 3 with showPage 10 this passes 20.
        UpdateImage((nowPage-1)*showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void DownOnClick(GameObject go)
    {
        // With no items coutPage is 0, so this also blocks paging forward from page 1.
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
        // Only whole page numbers from 1 to coutPage are accepted; anything else leaves the view
        // as it is.
        if (!int.TryParse(inputPage.text, out int page) || page>coutPage || page <1)
        {
            return;
        }
        Init();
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
            // Items whose ImgUrl is null or no longer than five characters are dropped.
            if (t.ImgUrl != null && t.ImgUrl.Length > 5)
            {
                // The cache key is JsonData.IP plus ImgUrl; an item already stored under that key
                // stays, and the new one is not added.
                if (!JsonData.cacheData.ContainsKey(JsonData.IP+t.ImgUrl))
                {
                    JsonData.cacheData.Add(JsonData.IP+t.ImgUrl,t);
                }
                data.Add(t);
            }
        }
        cout = data.Count;
        // With no usable items the page count drops to 0 and the slots are cleared.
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
            // A partial last page adds one: 23 items with showPage 10 give 23/10+1 = 3 pages,
            // while 20 items fall to the else branch and give 2.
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
        var j = -1;
        MonoSingleton<YangPinControl>.GetInstance().UpdateImage();
        // Indices run from step to step+showPage-1 but stop at cout: with step 20, showPage 10 and
        // 23 items, items 20, 21 and 22 go to slots 0, 1 and 2.
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
            {
                break;
            }
            j++;
            MainWindow.DownImageYangPin(JsonData.IP + data[i].ImgUrl, data[i], j);
        }
        pages.SetActive(true);
    }
}
