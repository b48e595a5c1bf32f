using System.Collections.Generic;
using SuperTreeView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main window root. It loads the company news and the menu, builds the tree from the menu and
/// raises ShowFirstData. It owns the pattern grid slots and fills the sample grid's; a click on a
/// filled tile opens the detail panel, and a tile's ContrastBtn adds it to the compare bar.
/// </summary>
public class MainWindow : MonoSingleton<MainWindow>
{
    public TreeView treeView;
    /// <summary>
    /// 花纹 grid slots
    /// </summary>
    public List<RawImage> imgs = new List<RawImage>();
    /// <summary>
    /// 打图: the detail panel
    /// </summary>
    public GameObject bigMapWindow;
    public Contrast contrast;

    public static int stepImg;

    void Start()
    {
        NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().GetCompanyInformation(CompanyInformationAnalysis));
    }

    void OnEnable()
    {
        UIEvent.ContrastInit += ContrastInit;
    }

    void OnDisable()
    {
        UIEvent.ContrastInit -= ContrastInit;
    }

    void ContrastInit()
    {
        JsonData.stepCount = 0;
    }

    void CompanyInformationAnalysis(JsonData.CompanyInformationData data)
    {
        JsonData.inforCompanyIDs = data.inforCompanyIDs;
        JsonData.informations = data.informations;
        JsonData.inforCompanys = data.inforCompanys;
        JsonData.inforCompanyVideos = data.inforCompanyVideos;
        NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().GetMenu(MenuAnalysis));
    }

    /// <summary>
    /// One tree item per menu entry, named by its data; a child goes under the item whose data is
    /// its own without the last part.
    /// </summary>
    void MenuAnalysis(JsonData.MenuData data)
    {
        Dictionary<string, TreeViewItem> items = new Dictionary<string, TreeViewItem>();
        foreach (var x in data.data)
        {
            int last = x.Data.LastIndexOf('_');
            TreeViewItem item;
            if (last < 0)
            {
                item = treeView.AppendItem();
            }
            else
            {
                TreeViewItem parent = items[x.Data.Substring(0, last)];
                item = parent.AppendChildItem();
                parent.GetComponent<ItemScript1>().SetExpandBtnVisible(true);
            }
            item.gameObject.name = x.Data;
            item.GetComponent<ItemScript1>().SetItemInfo(x.Icon, JsonData.isChinese ? x.Name : x.Name_English, x.Data);
            items[x.Data] = item;
        }
        if (UIEvent.ShowFirstData != null)
        {
            UIEvent.ShowFirstData();
        }
    }

    public static void UpdateImage()
    {
        ClearTiles(GetInstance().imgs);
    }

    public static void DownImage(string url, JsonData.MaterialModel mt, int slot)
    {
        DownTile(GetInstance().imgs[slot], url, mt);
    }

    public static void DownImageYangPin(string url, JsonData.MaterialModel mt, int slot)
    {
        DownTile(YangPinControl.GetInstance().imgs[slot], url, mt);
    }

    public static void DownTile(RawImage tile, string url, JsonData.MaterialModel mt)
    {
        DownLoadManager.Download(url, data => SetTile(tile, data), mt);
    }

    public static void ClearTiles(List<RawImage> tiles)
    {
        foreach (var x in tiles)
        {
            x.texture = null;
            x.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a downloaded image in a slot, named by its url: the cacheData key.
    /// </summary>
    public static void SetTile(RawImage tile, DownLoadManager.DownCache data)
    {
        tile.texture = data.tx;
        tile.name = data.url;
        tile.gameObject.SetActive(true);
        UIEventListener.Get(tile.gameObject).onClick = GetInstance().TileOnClick;
        Transform contrastBtn = tile.transform.Find("ContrastBtn");
        if (contrastBtn != null)
        {
            UIEventListener.Get(contrastBtn.gameObject).onClick = go => GetInstance().AddContrast(data);
        }
    }

    void TileOnClick(GameObject go)
    {
        ProofingManager.tempURL = go.name;
        bigMapWindow.SetActive(true);
        ImageManager.GetInstance().DownBigMap(go.name);
    }

    /// <summary>
    /// Puts a tile's image in the compare bar's next free slot, once.
    /// </summary>
    void AddContrast(DownLoadManager.DownCache data)
    {
        if (JsonData.contrastTexture.ContainsKey(data.url) || JsonData.stepCount >= contrast.contrastImgs.Count)
        {
            return;
        }
        JsonData.contrastTexture.Add(data.url, data);
        RawImage img = contrast.contrastImgs[JsonData.stepCount];
        img.texture = data.tx;
        img.transform.Find("SampleNumber").GetComponent<Text>().text = data.mt.SampleNumber ?? data.mt.PatternNumber;
        img.transform.Find("SampleName").GetComponent<Text>().text = JsonData.isChinese ? data.mt.SampleName ?? data.mt.ThreeclassName : data.mt.SampleName_English ?? data.mt.ThreeclassName_English;
        JsonData.stepCount++;
    }
}
