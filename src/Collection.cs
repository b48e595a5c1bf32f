/*
 * Shows the user's favourites. Each tab makes its own view the only visible one and starts a
 * NetWork request whose result goes to the matching page class's refresh method. For samples and
 * patterns, UpdateImage clears a grid and resets its slot counter, and each DownImage call after
 * that fills the next slot. Colour cards are filtered to collected entries before the page
 * receives them. InitColorCard destroys earlier clones, and AddColorCardImageHuaWen clones the
 * template once per card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收藏: the favourites of cid. Its tabs call OnChange with 0 for samples, 1 for patterns and 2 for
/// colour cards, each showing its own view.
/// </summary>
public class Collection : MonoSingleton<Collection>
{
    /// <summary>
    /// tabs[i] selects views[i], so both lists must keep the same order.
    /// </summary>
    public List<GameObject> tabs = new List<GameObject>();
    public List<GameObject> views = new List<GameObject>();
    public List<RawImage> yangPinImgs = new List<RawImage>();
    public List<RawImage> huaWenImgs = new List<RawImage>();
    /// <summary>
    /// 色卡 template, with children "Num" and "Name"
    /// </summary>
    public GameObject colorCardPrefab;
    public GameObject colorCardParent;

    /// <summary>
    /// Next free slot in each grid, reset to 0 by the matching Update method.
    /// </summary>
    private int yangPinStep;
    private int huaWenStep;
    /// <summary>
    /// Clones made by AddColorCardImageHuaWen, kept so that InitColorCard can destroy them.
    /// </summary>
    List<GameObject> colorCards = new List<GameObject>();

    void Start()
    {
        foreach (var x in tabs)
        {
            // IndexOf maps the clicked object back to its tab index.
            UIEventListener.Get(x).onClick = go => OnChange(tabs.IndexOf(go));
        }
    }

    public void OnChange(int i)
    {
        for (int j = 0; j < views.Count; j++)
        {
            // Only views[i] stays active; an index outside the list hides every view and requests
            // nothing.
            views[j].SetActive(j == i);
        }
        switch (i)
        {
            case 0:
                NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterialModel(PageYangPinCollect.GetInstance().FreshScrollImage, 12, 0, 0, 0, "", 1));
                break;
            case 1:
                NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterialModel(PageHuaWenCollect.GetInstance().FreshScrollImage, 1, 0, 0, 0, "", 1));
                break;
            case 2:
                NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostColorCard(ColorCardAnalysis, 46, 0, 0));
                break;
        }
    }

    void ColorCardAnalysis(JsonData.ColorList jsonData)
    {
        JsonData.ColorList collects = new JsonData.ColorList();
        // Keeps only entries with isCollect set, so filtering happens here rather than in the
        // request.
        collects.data = jsonData.data.FindAll(x => x.isCollect);
        PageColorCardCollect.GetInstance().FreshScrollImage(collects);
    }

    public void UpdateImageYangPin()
    {
        MainWindow.ClearTiles(yangPinImgs);
        yangPinStep = 0;
    }

    /// <summary>
    /// Takes the next slot, in call order.
    /// </summary>
    public void DownImageYangPin(string url, JsonData.MaterialModel mt)
    {
        // The counter advances once per call, so results fill the slots in arrival order until the
        // next UpdateImageYangPin.
        MainWindow.DownTile(yangPinImgs[yangPinStep++], url, mt);
    }

    public void UpdateImageHuaWen()
    {
        MainWindow.ClearTiles(huaWenImgs);
        huaWenStep = 0;
    }

    public void DownImageHuaWen(string url, JsonData.MaterialModel mt)
    {
        MainWindow.DownTile(huaWenImgs[huaWenStep++], url, mt);
    }

    public void InitColorCard()
    {
        foreach (var x in colorCards)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared at once.
            Destroy(x);
        }
        colorCards.Clear();
    }

    /// <summary>
    /// A card shows its colour value, or else its downloaded image.
    /// </summary>
    public void AddColorCardImageHuaWen(JsonData.ColorData colorData)
    {
        GameObject go = Instantiate(colorCardPrefab, colorCardParent.transform);
        go.name = colorData.ColourAtlaName;
        go.transform.Find("Num").GetComponent<Text>().text = colorData.ColourAtlaNumber;
        go.transform.Find("Name").GetComponent<Text>().text = JsonData.isChinese ? colorData.ColourAtlaName : colorData.ColourAtlaName_English;
        RawImage img = go.GetComponent<RawImage>();
        // A colour value takes priority and tints the card after HTML parsing; otherwise the image
        // is downloaded and becomes the card's texture when it arrives.
        if (colorData.ColourValue != null)
        {
            Color myColor;
            ColorUtility.TryParseHtmlString(colorData.ColourValue, out myColor);
            img.color = myColor;
        }
        else
        {
            DownLoadManager.Download(JsonData.IP + colorData.ColourImg, data => img.texture = data.tx, null, colorData);
        }
        // The clone is activated because the template is inactive.
        go.SetActive(true);
        colorCards.Add(go);
    }
}
