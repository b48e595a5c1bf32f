/*
 * Pages MaterialModel items into SearchCard. FreshScrollImage keeps only items whose ImgUrl is
 * longer than five characters, records each new full URL in JsonData.cacheData, works out the page
 * count and shows the first page. The up, down and go buttons call Init, which writes 0/0 and
 * calls MainWindow.UpdateImage. UpdateImage then clears SearchCard and requests the images for the
 * chosen page.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PageHuaWenSearch : MonoSingleton<PageHuaWenSearch>
{
    public int cout;
    private int coutPage;
    public GameObject upBtn, downBtn, goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Items per page. Because the page count divides by it, it must be greater than zero.
    /// </summary>
    public int showPage;
    public List<JsonData.MaterialModel> data = new List<JsonData.MaterialModel>();

    private int nowPage = 1;

    public GameObject pages;

    private void Start()
    {
        UIEventListener.Get(upBtn.gameObject).onClick = UpOnClick;
        UIEventListener.Get(downBtn.gameObject).onClick = DownOnClick;
        UIEventListener.Get(goBtn.gameObject).onClick = SearchOnClick;
        pages.SetActive(false);
    }

    private void UpOnClick(GameObject go)
    {
        if (nowPage < 2)
            return;
        Init();
        nowPage--;
        UpdateImage((nowPage - 1) * showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void DownOnClick(GameObject go)
    {
        if (nowPage >= coutPage)
            return;
        Init();
        nowPage++;
        UpdateImage((nowPage - 1) * showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void SearchOnClick(GameObject go)
    {
        if (inputPage.text.Length < 1)
            return;
        // Text that is not a whole number, and page numbers outside 1..coutPage, are ignored.
        if (!int.TryParse(inputPage.text, out int page) || page > coutPage || page < 1)
            return;
        Init();
        UpdateImage((int.Parse(inputPage.text) - 1) * showPage);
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

    /// <summary>
    /// 获取首页图片
    /// </summary>
    /// <param name="jsonData"></param>
    public void FreshScrollImage(JsonData.ThreeData jsonData)
    {
        data.Clear();
        nowPage = 1;
        foreach (var item in jsonData.data)
        {
            // A null ImgUrl, or one of five characters or fewer, drops the item, so cout counts
            // only the kept items.
            if (item.ImgUrl != null && item.ImgUrl.Length > 5)
            {
                // Keyed by JsonData.IP plus ImgUrl. The first item stays cached for a repeated
                // URL, but every kept item still enters the page list.
                if (!JsonData.cacheData.ContainsKey(JsonData.IP + item.ImgUrl))
                {
                    JsonData.cacheData.Add(JsonData.IP + item.ImgUrl, item);
                }
                data.Add(item);
            }
        }
        cout = data.Count;
        // No results shows 0/0, drops the page count to 0 and clears the previous cards.
        if (cout < 1) {
            // Writes the counter directly instead of calling Init, so MainWindow.UpdateImage is
            // not called for an empty result.
            pageCount.text = "0/0";
            coutPage = 0;
            UpdateImage(0);
            return;
            }
        // Page count rounded up. With 8 per page, 20 items give 3 pages and 24 items give exactly
        // 3.
        if (cout % showPage == 0 && cout / showPage == 0)
        {
            pageCount.text = "1/" + 1;
            coutPage = 1;
        }
        else if (cout % showPage != 0)
        {
            pageCount.text = "1/" + (data.Count / showPage + 1);
            coutPage = (data.Count / showPage + 1);
        }
        else
        {
            pageCount.text = "1/" + (data.Count / showPage);
            coutPage = (data.Count / showPage);
        }
        UpdateImage(0);
    }

    public void UpdateImage(int step)
    {
        // Clears SearchCard, then downloads up to showPage images from step and stops at cout; for
        // example, page 2 of 10 items at 8 per page loads indices 8 and 9.
        SearchCard.GetInstance().UpdateImage();
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
                break;
            SearchCard.GetInstance().DownHuaWen(JsonData.IP + data[i].ImgUrl, data[i]);
        }
        pages.SetActive(true);
    }
}
