/*
 * Pages MaterialcategoryBookModel items into LinYuControl. FreshScrollImage keeps items with a
 * CoverImg longer than five characters, adds each new full cover URL to JsonData.cacheData, counts
 * pages and shows the first page. The navigation buttons reset the counter with Init, step nowPage
 * and call UpdateImage. UpdateImage clears LinYuControl and hands each cover on that page to a
 * numbered slot.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageLinYu : MonoSingleton<PageLinYu>
{
    public int cout;
    private int coutPage;
    public GameObject upBtn, downBtn, goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Covers per page. It is used as a divisor, so it must be above zero.
    /// </summary>
    public int showPage;
    public List<JsonData.MaterialcategoryBookModel> data = new List<JsonData.MaterialcategoryBookModel>();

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
        // Text that is not a whole number, and out-of-range pages, are ignored.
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
    }

    public void FreshScrollImage(JsonData.MaterialcategoryBookModelData jsonData)
    {
        data.Clear();
        nowPage = 1;
        foreach (var item in jsonData.data)
        {
            // Covers that are null or five characters or shorter are skipped before counting, so
            // cout may be below jsonData.data's length.
            if (item.CoverImg !=null && item.CoverImg.Length > 5)
            {
                if (!JsonData.cacheData.ContainsKey(JsonData.IP + item.CoverImg))
                {
                    // Stores null as the value, so the entry records only the key; an existing key
                    // is left unchanged.
                    JsonData.cacheData.Add(JsonData.IP + item.CoverImg,null);
                }
                data.Add(item);
            }
        }
        print(data.Count + "长度");
        cout = data.Count;
        // With no covers, cout is 0, this first branch matches and the counter shows 1/1.
        // Otherwise the count rounds up; for example, 20 covers at 8 per page give 3 pages.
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
        // slot starts at -1 and is raised before each use, so covers go to slots 0 through
        // showPage - 1 whatever page is shown.
        int slot = -1;
        LinYuControl.GetInstance().UpdateImage();
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
                break;
            slot++;
            LinYuControl.GetInstance().DownImageLingYu(JsonData.IP + data[i].CoverImg, data[i], slot);
        }
        pages.SetActive(true);
    }
}
