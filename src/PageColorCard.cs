/*
 * Pages a list of color cards shown through ColorCard. FreshScrollImage copies the list, works out
 * the page count and shows the first page. The up, down and go buttons then move nowPage and call
 * UpdateImage with the index of that page's first card. Init only writes 0/0 into the counter, and
 * each navigation then overwrites it with the real page.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PageColorCard : MonoSingleton<PageColorCard>
{
    public int cout;
    private int coutPage;
    public GameObject upBtn, downBtn, goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Cards per page. It is used as a divisor, so it must be above zero.
    /// </summary>
    public int showPage;
    public JsonData.ColorList data = new JsonData.ColorList();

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
        // Page n starts at index (n - 1) * showPage; for example, page 3 with 8 cards per page
        // starts at 16.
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
    }

    public void FreshScrollImage(JsonData.ColorList jsonData)
    {
        data.data.Clear();
        nowPage = 1;
        foreach (var item in jsonData.data)
        {
            data.data.Add(item);
        }
        cout = data.data.Count;
        // An empty list drops the page count to 0 and hides the cards.
        if (cout < 1)
        {
            coutPage = 0;
            Init();
            UpdateImage(0);
            return;
        }
        // Rounds the page count up. With 8 per page, 20 cards give 20 / 8 + 1 = 3 pages and 16
        // cards give 2.
        if (cout % showPage == 0 && cout / showPage == 0)
        {
            pageCount.text = "1/" + 1;
            coutPage = 1;
        }
        else if (cout % showPage != 0)
        {
            pageCount.text = "1/" + (data.data.Count / showPage + 1);
            coutPage = (data.data.Count / showPage + 1);
        }
        else
        {
            pageCount.text = "1/" + (data.data.Count / showPage);
            coutPage = (data.data.Count / showPage);
        }
        UpdateImage(0);
    }

    public void UpdateImage(int step)
    {
        // Clears ColorCard, then adds up to showPage cards starting from step and stops at the end
        // of the list, so the last page may hold fewer.
        ColorCard.GetInstance().Init();
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
                break;
            ColorCard.GetInstance().FreshScrollImageData(data.data[i]);
        }
        pages.SetActive(true);
    }
}
