/*
 * Pages MaterialModel items into Collection. FreshScrollImage keeps only items whose ImgUrl is
 * longer than five characters, records each new full URL in the shared JsonData.cacheData, counts
 * pages and shows the first page. The navigation buttons call Init, which writes 0/0 and calls
 * MainWindow.UpdateImage. UpdateImage then clears Collection's slots and requests each item's
 * image for the chosen page.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PageHuaWenCollect : MonoSingleton<PageHuaWenCollect>
{
    public int cout;
    private int coutPage;
    public GameObject upBtn, downBtn, goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Items per page. It is a divisor in the page count, so it must be above zero.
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
        // Text that is not a whole number, and pages outside 1..coutPage, are ignored.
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
            // Items with a null ImgUrl, or one of five characters or fewer, are dropped before
            // counting, so cout can be smaller than jsonData.data's length.
            if (item.ImgUrl !=null && item.ImgUrl.Length > 5)
            {
                // The cache is keyed by JsonData.IP plus ImgUrl and keeps the first item seen for
                // each key; later duplicates are still added to the page list.
                if (!JsonData.cacheData.ContainsKey(JsonData.IP + item.ImgUrl))
                {
                    JsonData.cacheData.Add(JsonData.IP + item.ImgUrl, item);
                }
                data.Add(item);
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
        // Rounds up to whole pages. At 8 per page, 20 items give 20 / 8 + 1 = 3 pages and 16 items
        // give 2.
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
        Collection.GetInstance().UpdateImageHuaWen();
        // Requests at most showPage images starting at step. With 20 items and 8 per page, page 3
        // covers indices 16 to 19.
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
                break;
            Collection.GetInstance().DownImageHuaWen(JsonData.IP + data[i].ImgUrl, data[i]);
        }
        pages.SetActive(true);
    }
}
