using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 搜索: the field and its button send the keyword for the current JsonData.mathType; the results
/// fill this grid through PageHuaWenSearch or PageYangPinSearch.
/// </summary>
public class SearchCard : MonoSingleton<SearchCard>
{
    public InputField input;
    public GameObject searchBtn;
    public List<RawImage> imgs = new List<RawImage>();

    private int step;

    void Start()
    {
        UIEventListener.Get(searchBtn).onClick = SearchOnClick;
        input.onEndEdit.AddListener(Search);
    }

    void SearchOnClick(GameObject go)
    {
        Search(input.text);
    }

    void Search(string keyword)
    {
        if (JsonData.mathType == JsonData.MathType.HuaWen)
        {
            PageYangPinSearch.GetInstance().pages.SetActive(false);
            NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterialModel(PageHuaWenSearch.GetInstance().FreshScrollImage, 1, 0, 0, 0, keyword, 0));
        }
        else
        {
            PageHuaWenSearch.GetInstance().pages.SetActive(false);
            NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterialModel(PageYangPinSearch.GetInstance().FreshScrollImage, 12, 0, 0, 0, keyword, 0));
        }
    }

    public void UpdateImage()
    {
        MainWindow.ClearTiles(imgs);
        step = 0;
    }

    public void DownHuaWen(string url, JsonData.MaterialModel mt)
    {
        MainWindow.DownTile(imgs[step++], url, mt);
    }

    /// <summary>
    /// Samples take the same grid as patterns.
    /// </summary>
    public void DownYangPin(string url, JsonData.MaterialModel mt)
    {
        DownHuaWen(url, mt);
    }
}
