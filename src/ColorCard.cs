/*
 * Fills a pool of 24 colour-card slots, made once in Start under contentColor, from entries that
 * are pushed in one at a time through FreshScrollImageData. It can also show an article list built
 * from trend data, where clicking an entry opens its link in the embedded browser. Init hides
 * every slot, sets the write position step back to 0 and increments listCount, so image downloads
 * requested under an earlier list are ignored when they arrive. Entries with a colour value are
 * written at once; image entries are downloaded and written by DownData into whichever slot step
 * points at, so those slots follow completion order. Both paths record name pairs in
 * JsonData.ImageNames and collection flags in JsonData.ColorIsCollects, static state that outlives
 * each list.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;
using System.Collections.Generic;
using ZenFulcrum.EmbeddedBrowser;

public class ColorCard : MonoSingleton<ColorCard>
{
    public colorType colorType = colorType.nullType;
    /// <summary>
    /// Index of the next pool slot to fill; it advances only after a slot is written, either by
    /// FreshScrollImageData for colour entries or by DownData for images.
    /// </summary>
    int step = 0;
    /// <summary>
    /// Counts the lists Init has started; an image asked for under an earlier one is dropped.
    /// </summary>
    int listCount = 0;
    /// <summary>
    /// 面板色卡Prefab
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// 面板色卡父级
    /// </summary>
    public GameObject content;
    /// <summary>
    /// 面板杂乱文章弹窗
    /// </summary>
    public GameObject popObj;

    /// <summary>
    /// 面板颜色管理弹窗
    /// </summary>
    public GameObject colorObj;
    /// <summary>
    /// 杂乱的文章集合
    /// </summary>
    List<GameObject> Imgs = new List<GameObject>();

    /// <summary>
    /// Number of article entries made by the last GetTrends; each entry adds 70 units to the
    /// content height.
    /// </summary>
    int height;//控制杂乱的文章的父级

    /// <summary>
    /// 网页的键值
    /// </summary>
    public Browser brows;
    /// <summary>
    /// While this component is enabled, clicking this object hides the browser and shows the scroll
    /// area again.
    /// </summary>
    public GameObject HideBrows;
    /// <summary>
    /// 面板色卡收藏的父级
    /// </summary>
    public GameObject scroll;

    /// <summary>
    /// 面板颜色管理造色卡的prefab
    /// </summary>
    public GameObject prefabColor;
    /// <summary>
    /// 面板颜色管理造色卡的父级
    /// </summary>
    public GameObject contentColor;

    /// <summary>
    ///面板颜色管理的爹
    /// </summary>
    public GridLayoutGroup contentGroup;

    /// <summary>
    /// The 24 pooled slots, indexed by step; Init hides them but never destroys them, so they are
    /// reused for every list.
    /// </summary>
    List<GameObject> colorList = new List<GameObject>();

    void Start()
    {
        // Cells span the full width of the scroll area and have a fixed height of 68.6.
        contentGroup.cellSize = new Vector2(scroll.gameObject.GetComponent<RectTransform>().sizeDelta.x, 68.6f);
        //生成样片色板
        for (int i = 0; i < 24; i++)
        {
            GameObject go = Instantiate(prefabColor);
            // Assigning parent directly keeps the world transform, so the local scale is reset to
            // 1 after reparenting.
            go.transform.parent = contentColor.transform;
            // This placeholder name is replaced by the card's native name once the slot is filled.
            go.name = i + ".jpg";
            colorList.Add(go);
            go.transform.localScale = new Vector3(1, 1, 1);

        }
    }

    void HideBrowsOnClick(GameObject go)
    {
        brows.gameObject.SetActive(false);
        scroll.SetActive(true);
    }
    /// <summary>
    /// Hides every slot and restarts filling at slot 0. Incrementing listCount makes pending
    /// download callbacks stale, because the count each one captured no longer matches.
    /// </summary>
    public void Init()
    {
        foreach (var item in colorList)
        {
            item.gameObject.SetActive(false);
        }

        step = 0;
        listCount++;
    }
    private void OnEnable()
    {
        // Each time the panel opens it starts empty, and the close handler is live only between
        // OnEnable and OnDisable.
        Init();
        UIEventListener.Get(HideBrows).onClick = HideBrowsOnClick;

    }
    private void OnDisable()
    {
        UIEventListener.Get(HideBrows).onClick = null;
    }

    /// <summary>
    /// Clears the pool before the page pushes the new entries in through FreshScrollImageData.
    /// </summary>
    public void UpdateColorCard(JsonData.ColorList colorData)
    {
        // Init must run before the page pushes entries, so the new list starts at slot 0 and older
        // downloads are dropped.
        Init();

        popObj.SetActive(false);
        colorObj.SetActive(true);
        PageColorCard.GetInstance().FreshScrollImage(colorData);

    }
    /// <summary>
    /// 接受色卡数据传值
    /// </summary>
    /// <param name="obj"></param>
    public void FreshScrollImageData(JsonData.ColorData obj)
    {

        // Entries with a colour value fill the slot at once. Image entries return without
        // advancing step, and DownData fills whichever slot step points at when the download
        // finishes, unless Init has started another list since.
        if (obj.ColourValue != null)
        {
            colorList[step].gameObject.SetActive(true);
            //颜色值
            Color myColor;
            // The return value is ignored, so an unparsable value still applies whatever colour
            // the call leaves in myColor.
            ColorUtility.TryParseHtmlString(obj.ColourValue, out myColor);
            colorList[step].transform.Find("1").GetComponent<RawImage>().color = myColor;
            //色卡号
            colorList[step].gameObject.transform.Find("1").Find("Num").GetComponent<Text>().text = obj.ColourAtlaNumber;
            //颜色名字

            if (obj.ColourAtlaName == null)
            {
                // The default is written back onto the entry itself, so the dictionary lookups
                // below never get a null key.
                obj.ColourAtlaName = "No Data";

            }

            // In Chinese mode the label shows the native name. ImageNames gets a mapping in both
            // directions, and each direction is added only if its key is absent. For example, a
            // name X with a null English name gives value "XNo Data", which adds X to "XNo Data"
            // and "XNo Data" to X.
            if (JsonData.isChinese)
            {
                colorList[step].gameObject.transform.Find("1").Find("Name").GetComponent<Text>().text = obj.ColourAtlaName;
                if (!JsonData.ImageNames.ContainsKey(obj.ColourAtlaName))
                {
                    string value;
                    if (obj.ColourAtlaName_English == null)
                    {
                        value = obj.ColourAtlaName + "No Data";
                    }
                    else if (obj.ColourAtlaName_English == obj.ColourAtlaName)
                    {
                        value = obj.ColourAtlaName;
                    }
                    else
                    {
                        value = obj.ColourAtlaName_English;
                    }

                    JsonData.ImageNames.Add(obj.ColourAtlaName, value);
                    if (!JsonData.ImageNames.ContainsKey(value))
                    {
                        JsonData.ImageNames.Add(value, obj.ColourAtlaName);
                    }
                }
            }
            else
            {
                // English mode picks the display value by the same three cases and shows it; here
                // the mapping is keyed from the display value first.
                string value;
                if (obj.ColourAtlaName_English == null)
                {
                    value = obj.ColourAtlaName + "No Data";
                }
                else if (obj.ColourAtlaName_English == obj.ColourAtlaName)
                {
                    value = obj.ColourAtlaName;
                }
                else
                {
                    value = obj.ColourAtlaName_English;
                }

                if (!JsonData.ImageNames.ContainsKey(value))
                {
                    JsonData.ImageNames.Add(value, obj.ColourAtlaName);
                    if (!JsonData.ImageNames.ContainsKey(obj.ColourAtlaName))
                    {
                        JsonData.ImageNames.Add(obj.ColourAtlaName, value);
                    }

                }

                colorList[step].gameObject.transform.Find("1").Find("Name").GetComponent<Text>().text = value;
            }

            // The slot is named after the native name because ColorCardBtn looks up its collection
            // flag in ColorIsCollects by its object name.
            colorList[step].gameObject.name = obj.ColourAtlaName;

            // On the first sighting of a name, the server's isCollect flag is applied and stored;
            // later sightings skip this block.
            if (!JsonData.ColorIsCollects.ContainsKey(obj.ColourAtlaName))
            {
                //确定图片是不是收藏的
                if (obj.isCollect)
                {
                    colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon2;
                    colorList[step].GetComponent<ColorCardBtn>().isCollection = true;
                    colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(obj.ColourAtlaId);
                }
                else
                {
                    colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon1;
                    colorList[step].GetComponent<ColorCardBtn>().isCollection = false;
                    colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(obj.ColourAtlaId);
                }

                JsonData.ColorIsCollects.Add(obj.ColourAtlaName, obj.isCollect);
            }

            // This lookup always succeeds because the key was added above if it was missing, so
            // the stored flag decides the icon. A toggle made with the collect button therefore
            // wins over the server flag. ColourAtlaId must be an integer string, because int.Parse
            // throws otherwise.
            if (JsonData.ColorIsCollects.TryGetValue(obj.ColourAtlaName, out bool bools))
            {
                if (bools)
                {
                    colorList[step].GetComponent<ColorCardBtn>().isCollection = true;
                    colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon2;
                    colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(obj.ColourAtlaId);
                }
                else
                {
                    colorList[step].GetComponent<ColorCardBtn>().isCollection = false;
                    colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon1;
                    colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(obj.ColourAtlaId);
                }
            }

            // Stored on the button so that hovering over the slot can show this entry's number,
            // value and name.
            colorList[step].GetComponent<ColorCardBtn>()._ColorData = obj;
        }
        else
        {
            // The count is captured for each request, and the lambda compares it with listCount
            // when the download finishes. Returning here skips the increment of step, because no
            // slot is written yet.
            int list = listCount;
            DownLoadManager.Download(JsonData.IP + obj.ColourImg, data => { if (list == listCount) DownData(data); }, null, obj, null, null, true);
            return;
        }

        step++;
    }

    /// <summary>
    /// Fills the slot at step from a finished download the same way the colour path does, except
    /// that it shows the downloaded texture instead of a tint, and then advances step itself.
    /// </summary>
    void DownData(DownLoadManager.DownCache data)
    {

        // The slot is activated before _Cache is set below, because ColorCardBtn clears _Cache in
        // its OnEnable.
        colorList[step].gameObject.SetActive(true);
        //颜色值
        colorList[step].transform.Find("1").GetComponent<RawImage>().texture = data.tx;
        //色卡号
        colorList[step].gameObject.transform.Find("1").Find("Num").GetComponent<Text>().text = data.ColorData.ColourAtlaNumber;
        //颜色名字
        if (data.ColorData.ColourAtlaName == null)
        {
            data.ColorData.ColourAtlaName = "No Data";
        }
        if (JsonData.isChinese)
        {
            colorList[step].gameObject.transform.Find("1").Find("Name").GetComponent<Text>().text = data.ColorData.ColourAtlaName;
            if (!JsonData.ImageNames.ContainsKey(data.ColorData.ColourAtlaName))
            {
                string value;
                if (data.ColorData.ColourAtlaName_English == null)
                {
                    value = data.ColorData.ColourAtlaName + "No Data";
                }
                else if (data.ColorData.ColourAtlaName_English == data.ColorData.ColourAtlaName)
                {
                    value = data.ColorData.ColourAtlaName;

                }
                else
                {
                    value = data.ColorData.ColourAtlaName_English;
                }

                JsonData.ImageNames.Add(data.ColorData.ColourAtlaName, value);
                if (!JsonData.ImageNames.ContainsKey(value))
                {
                    JsonData.ImageNames.Add(value, data.ColorData.ColourAtlaName);
                }
            }
        }
        else
        {
            string value;
            if (data.ColorData.ColourAtlaName_English == null)
            {
                value = data.ColorData.ColourAtlaName + "No Data";
            }
            else if (data.ColorData.ColourAtlaName_English == data.ColorData.ColourAtlaName)
            {
                value = data.ColorData.ColourAtlaName;

            }
            else
            {
                value = data.ColorData.ColourAtlaName_English;
            }

            if (!JsonData.ImageNames.ContainsKey(value))
            {

                JsonData.ImageNames.Add(value, data.ColorData.ColourAtlaName);
                if (!JsonData.ImageNames.ContainsKey(data.ColorData.ColourAtlaName))
                {
                    JsonData.ImageNames.Add(data.ColorData.ColourAtlaName, value);
                }
            }

            colorList[step].gameObject.transform.Find("1").Find("Name").GetComponent<Text>().text = value;
        }

        colorList[step].GetComponent<ColorCardBtn>()._ColorData = data.ColorData;
        // A non-null cache makes the hover display in ColorCardBtn show this texture instead of a
        // parsed colour.
        colorList[step].GetComponent<ColorCardBtn>()._Cache = data;

        // Stored only on the first sighting; for a known name the flag read below is the stored
        // one.
        if (!JsonData.ColorIsCollects.ContainsKey(data.ColorData.ColourAtlaName))
        {
            JsonData.ColorIsCollects.Add(data.ColorData.ColourAtlaName, data.ColorData.isCollect);
        }
        colorList[step].gameObject.name = data.ColorData.ColourAtlaName;
        //确定图片是不是收藏的
        // As for colour cards, the stored flag wins, so a toggle made in this session survives a
        // refresh.
        if (JsonData.ColorIsCollects[data.ColorData.ColourAtlaName])
        {
            colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon2;
            colorList[step].GetComponent<ColorCardBtn>().isCollection = true;
            colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(data.ColorData.ColourAtlaId);

        }
        else
        {
            colorList[step].GetComponent<ColorCardBtn>().collectionBtn.GetComponent<Image>().sprite = colorList[step].GetComponent<ColorCardBtn>().collectionCon1;
            colorList[step].GetComponent<ColorCardBtn>().isCollection = false;
            colorList[step].GetComponent<ColorCardBtn>().ColourAtlaId = int.Parse(data.ColorData.ColourAtlaId);
        }
        step++;
    }

    /// <summary>
    /// Replaces the article list. It destroys the previous entries, makes one entry per item and
    /// sizes the content to 70 units per entry. For example, 3 items give a height of 210.
    /// </summary>
    public void GetTrends(JsonData.GetTrendsData jsonData)
    {

        height = 0;
        foreach (var item in Imgs)
        {
            Destroy(item);
        }
        popObj.SetActive(true);
        colorObj.SetActive(false);
        foreach (var item in jsonData.data)
        {
            GameObject go = Instantiate(prefab);
            go.SetActive(true);
            go.transform.parent = content.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.Find("Title").GetComponent<Text>().text = item.Title;
            // The object name carries the full URL, the server base plus the link, which
            // OnClickAddress later loads.
            go.name = JsonData.IP + item.LinkAddress;
            UIEventListener.Get(go).onClick = OnClickAddress;
            go.transform.Find("Name").GetComponent<Text>().text = item.UserName;
            go.transform.Find("Data").GetComponent<Text>().text = item.CreateTime;
            height++;
            Imgs.Add(go);
        }
        // The width is 0, so only the height is set from the count; it depends on the layout to
        // stretch horizontally.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 70 * height);
    }
    /// <summary>
    /// Shows the browser in place of the scroll area and loads the URL held in the clicked entry's
    /// name; HideBrowsOnClick reverses both visibility changes.
    /// </summary>
    void OnClickAddress(GameObject go)
    {
        brows.gameObject.SetActive(true);
        scroll.SetActive(false);
        brows.LoadURL(go.name, true);
    }
}
