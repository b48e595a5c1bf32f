/*
 * Pages the main material list through MainWindow's slots, showPage items at a time.
 * FreshScrollImage filters and caches the items, sets coutPage and shows page one, and the up,
 * down and go buttons move nowPage and call UpdateImage with that page's first index. Init resets
 * the label and calls MainWindow.UpdateImage. UpdateImage sends each item on the page to
 * MainWindow.DownImage with a slot number counted from 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnThePage : MonoSingleton<TurnThePage>
{
    public int cout;
    /// <summary>
    /// Total pages; 0 when the last refresh kept nothing.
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
    public List<JsonData.MaterialModel> data = new List<JsonData.MaterialModel>();
    public GameObject pages;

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
        // Init's MainWindow.UpdateImage call runs before the new page's downloads; the label is
        // set after them.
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
        // Page input that is not a whole number, or is outside 1..coutPage, is ignored.
        if (!int.TryParse(inputPage.text, out int page) || page>coutPage || page <1)
        {
            return;
        }
        Init();
        // Page 2 with showPage 8 starts at item 8.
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
        MainWindow.UpdateImage();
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
        // With no items the page count drops to 0 and the grid is cleared.
        if (cout < 1)
        {
            coutPage = 0;
            // Init resets the label and calls MainWindow.UpdateImage; UpdateImage(0) then requests
            // nothing and only shows the pager.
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
            // 17 items at showPage 8 give 17/8+1 = 3 pages; 16 items give 2 in the else branch.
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
        // j counts slots from 0, so each page fills slot 0 upward, whatever its first index.
        var j = -1;
        for (int i = step; i < step + showPage; i++)
        {
            // With step 16, showPage 8 and 17 items, only item 16 is requested, into slot 0.
            if (i >= cout)
            {
                break;
            }
            j++;
            MainWindow.DownImage(JsonData.IP+data[i].ImgUrl,data[i],j);
        }
        pages.SetActive(true);
    }
}
