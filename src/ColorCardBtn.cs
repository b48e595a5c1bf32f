/*
 * Drives one colour-card slot. Hovering fills a detail display from the entry that ColorCard
 * stored on the slot, showing the downloaded texture when _Cache is set and a parsed colour
 * otherwise. The collect button flips isCollection and its icon, starts a request to add or cancel
 * the server record, and updates the shared flag in JsonData.ColorIsCollects, which ColorCard
 * reads the next time it fills a slot. The flag is looked up by this object's name, which
 * ColorCard sets to the card's native name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 色卡预制体
/// </summary>
public class ColorCardBtn : MonoBehaviour
{
    /// <summary>
    /// 色卡的收藏按钮
    /// </summary>
    public GameObject collectionBtn;
    /// <summary>
    /// 收藏与未收藏图标1
    /// </summary>
    public Sprite collectionCon1;
    /// <summary>
    /// 收藏与未收藏图片
    /// </summary>
    public Sprite collectionCon2;

    /// <summary>
    /// 是否被收藏
    /// </summary>
    public bool isCollection = false;

    /// <summary>
    /// 色卡id
    /// </summary>
    public int ColourAtlaId;

    /// <summary>
    /// 选中示意的图片
    /// </summary>
    public GameObject selectObj;

    /// <summary>
    /// 选中的颜色值 Ps 有时颜色值为空时，要用这个显示
    /// </summary>
    public Text colorValue;

    public Texture norTx;
    public RawImage myTx;

    public JsonData.ColorData _ColorData;
    public DownLoadManager.DownCache _Cache;
    public Text bianHao;
    public Text colorData;
    public Text bianHaoPop;
    public Text colorTitle;

    public GameObject classicObj;
    public GameObject popObj;

    public RawImage colorCardImg;


    void Start()
    {
        UIEventListener.Get(collectionBtn.gameObject).onClick = CollectionBtnOnClick;
        UIEventListener.Get(gameObject).onHover = OnSelectOnHover;
    }
    void OnSelectOnHover(GameObject go, bool select)
    {
        // When colorValue is not assigned, hovering does nothing, and the enable and disable
        // resets below are skipped as well.
        if (!colorValue)
        {
            return;
        }
        if (select)
        {
            selectObj.SetActive(true);
            bianHao.text = _ColorData.ColourAtlaNumber;

            colorData.text = _ColorData.ColourValue;
            if (JsonData.isChinese)
            {
                colorTitle.text = _ColorData.ColourAtlaName;
            }
            else
            {
                try
                {
                    colorTitle.text = _ColorData.ColourAtlaName_English;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e);
                    throw;
                }

            }



            //color文章参考值
            if (colorCardImg == null)
            {
                return;
            }
            // A cached download marks an image card, so its texture is shown with a white tint.
            // Otherwise the texture is cleared and the parsed colour value is used as the tint.
            if (_Cache != null)
            {
                colorCardImg.GetComponent<RawImage>().color = Color.white;
                colorCardImg.GetComponent<RawImage>().texture = _Cache.tx;
            }
            else
            {
                Color myColor;
                ColorUtility.TryParseHtmlString(_ColorData.ColourValue, out myColor);
                colorCardImg.GetComponent<RawImage>().texture = null;
                colorCardImg.GetComponent<RawImage>().color = myColor;
            }
        }
        else
        {
            selectObj.SetActive(false);
        }
    }

    /// <summary>
    /// 收藏按钮切换收藏与未收藏
    /// </summary>
    /// <param name="go"></param>
    private void CollectionBtnOnClick(GameObject go)
    {
        // The icon and flag change before the coroutine starts. The shared flag is updated only if
        // this name already has an entry, which ColorCard adds when it fills the slot.
        if (isCollection)
        {
            collectionBtn.GetComponent<Image>().sprite = collectionCon1;
            isCollection = !isCollection;
            NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().CancelColorCard(JsonData.cid, ColourAtlaId));
            if (JsonData.ColorIsCollects.TryGetValue(name, out _))
            {
                JsonData.ColorIsCollects[name] = false;
                print(JsonData.ColorIsCollects[name]);
            }

        }
        else
        {
            isCollection = !isCollection;
            collectionBtn.GetComponent<Image>().sprite = collectionCon2;
            NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().ColorCardCollectionMaterial(JsonData.cid, ColourAtlaId));


            if (JsonData.ColorIsCollects.TryGetValue(name, out _))
            {
                JsonData.ColorIsCollects[name] = true;
                print(JsonData.ColorIsCollects[name]);
            }
        }



    }

    /// <summary>
    /// Runs when ColorCard activates the slot, which happens before DownData sets _Cache. An
    /// earlier image is therefore dropped while the new one is kept.
    /// </summary>
    void OnEnable()
    {
        if (!colorValue)
        {
            return;
        }
        colorValue.text = null;
        _Cache = null;
    }
    /// <summary>
    /// Runs when Init hides the slot; it restores myTx to the default texture with a white tint.
    /// </summary>
    void OnDisable()
    {
        if (!colorValue)
        {
            return;
        }
        colorValue.text = null;
        myTx.color = Color.white;
        myTx.texture = norTx;
    }

}
