/*
 * Pages a list of color cards into Collection. FreshScrollImage copies the given list, computes
 * the page count and shows the first page. The up, down and go buttons change nowPage and pass the
 * first index of that page to UpdateImage. Init only sets the counter to 0/0, which each
 * navigation immediately replaces with the current page over coutPage.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PageColorCardCollect : MonoSingleton<PageColorCardCollect>
{
    public int cout;
    private int coutPage;
    public GameObject upBtn, downBtn, goBtn;
    public Text pageCount;
    public InputField inputPage;
    /// <summary>
    /// Number of cards on one page. It divides the card count, so it has to be greater than zero.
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
        UpdateImage((nowPage - 1) * showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void DownOnClick(GameObject go)
    {
        if (nowPage >= coutPage)
            return;
        Init();
        nowPage++;
        // The first card of page n is (n - 1) * showPage; for example, moving to page 2 at 8 per
        // page starts at index 8.
        UpdateImage((nowPage - 1) * showPage);
        pageCount.text = nowPage + "/" + coutPage;
    }

    private void SearchOnClick(GameObject go)
    {
        if (inputPage.text.Length < 1)
            return;
        // Text that is not a whole number, and out-of-range page numbers, are ignored.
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
        // With no cards, the page count drops to 0 and the cards are cleared.
        if (cout < 1)
        {
            coutPage = 0;
            Init();
            UpdateImage(0);
            return;
        }
        // Page count rounded up. At 8 per page, 20 cards leave a remainder, giving 20 / 8 + 1 = 3
        // pages, while 16 cards give exactly 2.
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
        // Clears Collection's color cards first, then adds at most showPage cards from step and
        // stops at cout, so a final page can be short.
        Collection.GetInstance().InitColorCard();
        for (int i = step; i < step + showPage; i++)
        {
            if (i >= cout)
                break;
            Collection.GetInstance().AddColorCardImageHuaWen(data.data[i]);
        }
        pages.SetActive(true);
    }
}
