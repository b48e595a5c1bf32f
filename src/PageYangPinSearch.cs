/*
 * Pages search results, showPage at a time. FreshScrollImage filters and caches the returned
 * items, sets coutPage and shows page one, and the up, down and go buttons move nowPage before
 * calling UpdateImage. UpdateImage has the SearchCard singleton reset, then asks it to download
 * each item of the page. Init also calls MainWindow.UpdateImage, so every navigation that goes
 * through Init makes that call before the new page is requested.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Search results pager. An empty result shows "0/0" and clears the slots.
/// </summary>
public class PageYangPinSearch : MonoSingleton<PageYangPinSearch>
{
    /// <summary>
    /// Items kept after the ImgUrl filter; the upper bound of UpdateImage's loop.
    /// </summary>
    public int cout;
    private int coutPage;
    public GameObject upBtn;
    public GameObject downBtn;
    public GameObject goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Items per page from the Inspector; must be positive, since FreshScrollImage divides by it.
    /// </summary>
    public int showPage;
    private int nowPage = 1;
    public GameObject pages;
    public List<JsonData.MaterialModel> data = new List<JsonData.MaterialModel>();

    void Start()
    {
        UIEventListener.Get(upBtn.gameObject).onClick = UpOnClick;
        UIEventListener.Get(downBtn.gameObject).onClick = DownOnClick;
        UIEventListener.Get(goBtn.gameObject).onClick = SearchOnClick;
        pages.SetActive(false);
    }

    private void UpOnClick(GameObject go)
    {
        if (nowPage < 2)
        {
            return;
        }
        // Init resets the label and calls MainWindow.UpdateImage before this page loads; the label
        // is rewritten below.
        Init();
        nowPage--;
        UpdateImage((nowPage-1)*showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void DownOnClick(GameObject go)
    {
        // With one page, or none, the down button does nothing.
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
        // The typed page is accepted only when it is a whole number between 1 and coutPage.
        if (!int.TryParse(inputPage.text, out int page) || page>coutPage || page <1)
        {
            return;
        }
        Init();
        UpdateImage((int.Parse(inputPage.text)-1)*showPage);
        // Setting nowPage after UpdateImage is harmless, because UpdateImage only uses its step
        // argument.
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
        // OnEnable and each navigation click pass through here.
        MainWindow.UpdateImage();
    }

    public void FreshScrollImage(JsonData.ThreeData jsonData)
    {
        data.Clear();
        nowPage = 1;
        foreach (var t in jsonData.data)
        {
            // Drops items whose ImgUrl is null or has five characters or fewer.
            if (t.ImgUrl != null && t.ImgUrl.Length > 5)
            {
                if (!JsonData.cacheData.ContainsKey(JsonData.IP+t.ImgUrl))
                {
                    JsonData.cacheData.Add(JsonData.IP+t.ImgUrl,t);
                }
                data.Add(t);
            }
        }
        cout = data.Count;
        // Zero results reset the label and the page count, and clear the slots.
        if (cout < 1)
        {
            // This branch writes the label itself instead of calling Init, so
            // MainWindow.UpdateImage is not called for an empty result.
            pageCount.text = "0/" + 0;
            coutPage = 0;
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
            // 31 items with showPage 10 leave a remainder, giving 31/10+1 = 4 pages; 30 items give
            // 3.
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
        
        // SearchCard resets its images before this page's downloads are added.
        MonoSingleton<SearchCard>.GetInstance().UpdateImage();
        for (int i = step; i < step + showPage; i++)
        {
            // With step 30, showPage 10 and 31 items, only item 30 is requested.
            if (i >= cout)
            {
                break;
            }
            MonoSingleton<SearchCard>.GetInstance().DownYangPin(JsonData.IP+data[i].ImgUrl,data[i]);
        }
        pages.SetActive(true);
    }
}
