/*
 * Shows a sample's images on a paged RawImage and fills text rows with the sample's details.
 * DownBigMap resets the view and starts one download per comma-separated image path, and each
 * finished download reaches DownData, which grows bigMaps and refreshes the page counter and
 * detail rows. The left and right buttons move step through bigMaps, and nowCache follows the
 * shown image, so LookBigMap can download it again into the enlarged overlay. The collection
 * button flips isCollection, updates the cached model and starts a network coroutine. OnEnable
 * clears textures and positions each time the panel opens.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageManager : MonoSingleton<ImageManager>
{
    public RawImage bigMap;
    /// <summary>
    /// Index into bigMaps of the image shown in bigMap, kept between 0 and bigMaps.Count - 1 by the
    /// arrow buttons.
    /// </summary>
    int step;
    public Text imageStep;

    //放大
    public GameObject lookBigMapBtn;
    public GameObject bigMapBg;
    public RawImage BigRawImage;
    public GameObject quitBtn;

    /// <summary>
    /// Filled in the order downloads finish, so its order can differ from the order of paths in
    /// OriginalImgUrl.
    /// </summary>
    List<DownLoadManager.DownCache> bigMaps = new List<DownLoadManager.DownCache>();
    /// <summary>
    /// Entry at step, read by LookBigMap; null until the first download of the current sample
    /// arrives.
    /// </summary>
    DownLoadManager.DownCache nowCache;

    public GameObject biaoCi;
    bool isShowBiaoCi = true;

    public GameObject biaoCiBtn;

    public Sprite bcSpri1;
    public Sprite bsSpr2;

    public GameObject left;
    public GameObject right;

    /// <summary>
    /// Each entry is matched by its GameObject name in DownData and needs a child named "Data"
    /// holding a Text.
    /// </summary>
    public List<GameObject> Datas = new List<GameObject>();

    public GameObject maximumBtn;
    /// <summary>
    /// True means the next click zooms in, false means it restores scale 1.
    /// </summary>
    bool isMax = true;

    bool isCollection;
    public GameObject collectionBtn;

    public Sprite collectionCon1;
    public Sprite collectionCon2;

    /// <summary>
    /// Key into JsonData.cacheData for the open sample, set by DownBigMap; DownData and
    /// CollectionOnClick look it up.
    /// </summary>
    string urlName;
    void Start()
    {
        UIEventListener.Get(lookBigMapBtn.gameObject).onClick = LookBigMap;
        UIEventListener.Get(quitBtn.gameObject).onClick = QuitOnClick;
        UIEventListener.Get(left.gameObject).onClick = LeftBtn;
        UIEventListener.Get(right.gameObject).onClick = RightBtn;
        UIEventListener.Get(biaoCiBtn.gameObject).onClick = ShowBiaoCi;
        UIEventListener.Get(maximumBtn.gameObject).onClick = MaximumOnClick;
        UIEventListener.Get(collectionBtn.gameObject).onClick = CollectionOnClick;


    }

    void CollectionOnClick(GameObject go)
    {
        // collectionCon2 marks a collected sample and collectionCon1 an uncollected one, matching
        // the sprites DownBigMap picks from mm.isCollect.
        if (isCollection)
        {
            collectionBtn.GetComponent<Image>().sprite = collectionCon1;
            isCollection = !isCollection;
            JsonData.MaterialModel mm = null;
            if (JsonData.cacheData.TryGetValue(urlName, out mm))
            {
                // The coroutine runs on the NetWork instance, and the cached isCollect changes at
                // once without waiting for the request.
                NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().CancelMaterial(JsonData.cid, mm.id));
                mm.isCollect = false;
            }
        }
        else
        {
            isCollection = !isCollection;
            collectionBtn.GetComponent<Image>().sprite = collectionCon2;
            JsonData.MaterialModel mm = null;
            if (JsonData.cacheData.TryGetValue(urlName, out mm))
            {
                NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterial(JsonData.cid, mm.id));
                mm.isCollect = true;
            }
        }

        // Raised whether or not the sample was found in the cache, so listeners can redraw their
        // collection state.
        if (UIEvent.JudgeCollection != null)
        {
            UIEvent.JudgeCollection();
        }
    }

    void MaximumOnClick(GameObject go)
    {
        if (isMax)
        {
            bigMap.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        }
        else
        {
            bigMap.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        // Recentres the image on every click, so any offset from dragging is dropped when the
        // scale changes.
        bigMap.rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);

        isMax = !isMax;
    }

    void OnEnable()
    {
        bigMap.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        bigMap.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        bigMap.texture = null;

        BigRawImage.texture = null;
        BigRawImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);

        // Marks the current page for BackBtn each time this panel becomes active.
        BackBtn.pageState = PageState.daTu;

        bigMapBg.SetActive(false);

        imageStep.text = null;
    }

    void ShowBiaoCi(GameObject go)
    {
        // The flag is read before it flips: the first click sets bcSpri1 and shows biaoCi, the
        // second sets bsSpr2 and hides it.
        if (isShowBiaoCi)
        {
            biaoCiBtn.GetComponent<Image>().sprite = bcSpri1;
        }
        else
        {
            biaoCiBtn.GetComponent<Image>().sprite = bsSpr2;
        }

        biaoCi.SetActive(isShowBiaoCi);
        isShowBiaoCi = !isShowBiaoCi;
    }
    void LookBigMap(GameObject go)
    {
        // Downloads the shown image again with DownDataBig as callback, which opens the enlarged
        // overlay.
        if (nowCache != null)
        {
            DownImage(nowCache.url, nowCache.mt);
        }
    }

    public void DownBigMap(string url)
    {
        JsonData.MaterialModel mm = null;
        if (JsonData.cacheData.TryGetValue(url, out mm))
        {
            // Brings the toggle state and the button sprite in line with the cached model before
            // any image arrives.
            isCollection = mm.isCollect;
            if (mm.isCollect)
            {
                collectionBtn.GetComponent<Image>().sprite = collectionCon2;

            }
            else
            {
                collectionBtn.GetComponent<Image>().sprite = collectionCon1;
            }
        }

        urlName = url;
        BigRawImage.texture = null;
        BigRawImage.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Clearing these before the downloads start makes the first DownData callback land at
        // index 0.
        nowCache = null;
        bigMaps.Clear();
        step = 0;

        JsonData.MaterialModel mt = null;

        if (JsonData.cacheData.TryGetValue(url, out mt))
        {
            // For example "a.jpg,b.jpg" starts two downloads, JsonData.IP + "a.jpg" and
            // JsonData.IP + "b.jpg", both carrying the same model.
            string[] s = mt.OriginalImgUrl.Split(',');
            foreach (string a in s)
            {
                DownLoadManager.Download(JsonData.IP + a, DownData, mt);
            }
        }
    }

    public void DownImage(string url, JsonData.MaterialModel mt)
    {
        DownLoadManager.Download(url, DownDataBig, mt);
    }

    void DownDataBig(DownLoadManager.DownCache data)
    {
        BigRawImage.texture = data.tx;

        // Scales to 30% of the texture's pixel size: a 2000x1000 texture becomes 600x300.
        BigRawImage.SetNativeSize();
        BigRawImage.rectTransform.sizeDelta = new Vector2(
              BigRawImage.rectTransform.sizeDelta.x * 0.3f,
              BigRawImage.rectTransform.sizeDelta.y * 0.3f);

        bigMapBg.SetActive(true);


    }

    void QuitOnClick(GameObject go)
    {
        bigMapBg.SetActive(false);
    }

    /// <summary>
    /// Runs once per finished download. bigMaps follows the order the callbacks arrive in, and the
    /// image at step stays the shown one. An image of a sample opened before this one is dropped.
    /// </summary>
    void DownData(DownLoadManager.DownCache data)
    {
        // Compares model references, so urlName must already be a key of cacheData, which
        // DownBigMap ensures by setting it before downloading.
        if (data.mt != JsonData.cacheData[urlName])
        {
            return;
        }

        bigMaps.Add(data);
        // With step 0 and a third image arriving, the counter reads "1/3" and the shown image
        // stays the first one.
        imageStep.text = (step + 1) + "/" + bigMaps.Count;
        nowCache = bigMaps[step];
        bigMap.texture = bigMaps[step].tx;

        foreach (GameObject go in Datas)
        {
            // Every row gets font size 65 on each callback.
            go.transform.Find("Data").GetComponent<Text>().fontSize = 65;

            switch (go.name)
            {
                case "花纹类别":
                    if (JsonData.isChinese)
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.ThreeclassName;
                    }
                    else
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.ThreeclassName_English;
                    }
                    break;
                case "花纹编号":
                    go.transform.Find("Data").GetComponent<Text>().text = data.mt.PatternNumber;
                    break;
                case "指导价":
                    // Of the three price rows, only the one matching the two flags stays active,
                    // and each row hides its parent otherwise; with both flags false, all three
                    // are hidden.
                    if (JsonData.Viewguideprice && !JsonData.Viewpricerange)
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.Guideprice;
                        go.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        go.transform.parent.gameObject.SetActive(false);
                    }


                    break;
                case "价格区间":
                    if (!JsonData.Viewguideprice && JsonData.Viewpricerange)
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.Pricerange;
                        go.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        go.transform.parent.gameObject.SetActive(false);
                    }

                    break;
                case "指导价/价格区间":
                    if (JsonData.Viewguideprice && JsonData.Viewpricerange)
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.Guideprice + "/" + data.mt.Pricerange;
                        go.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        go.transform.parent.gameObject.SetActive(false);
                    }

                    break;
                case "建议应用领域":
                    if (JsonData.isChinese)
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.CategoryList;
                    }
                    else
                    {
                        go.transform.Find("Data").GetComponent<Text>().text = data.mt.CategoryList_English;
                    }
                    break;
                case "注意事项":
                    go.transform.Find("Data").GetComponent<Text>().text = data.mt.Matter;
                    break;
            }
        }
    }

    public void LeftBtn(GameObject go)
    {
        // Stops at the first image, so step never goes below 0.
        if (step < 1)
        {
            return;
        }
        step--;
        bigMap.texture = bigMaps[step].tx;
        bigMap.name = bigMaps[step].url;
        imageStep.text = (step + 1) + "/" + bigMaps.Count;
        nowCache = bigMaps[step];

        // Sizes the image to 30% of its native size, as DownDataBig does for the overlay.
        bigMap.SetNativeSize();
        bigMap.rectTransform.sizeDelta = new Vector2(
             bigMap.rectTransform.sizeDelta.x * 0.3f,
             bigMap.rectTransform.sizeDelta.y * 0.3f);
    }

    public void RightBtn(GameObject go)
    {
        // Stops at the last image downloaded so far; images that arrive later make further steps
        // possible.
        if (step >= bigMaps.Count - 1)
        {
            return;
        }
        step++;
        bigMap.texture = bigMaps[step].tx;
        imageStep.text = (step + 1) + "/" + bigMaps.Count;
        bigMap.name = bigMaps[step].url;
        nowCache = bigMaps[step];

        bigMap.SetNativeSize();
        bigMap.rectTransform.sizeDelta = new Vector2(
             bigMap.rectTransform.sizeDelta.x * 0.3f,
             bigMap.rectTransform.sizeDelta.y * 0.3f);
    }

}
