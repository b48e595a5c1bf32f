/*
 * Shows a scrolling column of material thumbnails and applies a chosen thumbnail's texture to the
 * renderers under the ModuleManager object. On enable it clears earlier thumbnails when tempURL is
 * set, requests a material resource through DownLoadAssetManager, and posts a material query. The
 * query's results are cached by ImgUrl and downloaded through DownLoadManager. Each downloaded
 * image becomes a button, and clicking it looks the item up by the object's name, requests its
 * resource and retextures the model.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ProofingManager : MonoBehaviour
{

    public GameObject prefabImg;
    public GameObject parentT;
    /// <summary>
    /// Number of thumbnails created since the last clear; together with h it gives the content
    /// height.
    /// </summary>
    private int height;
    private float w;
    /// <summary>
    /// Row height used to size parentT: the prefab height plus 20.
    /// </summary>
    private float h;
    /// <summary>
    /// 点击保存ID的
    /// </summary>
    public static string tempURL;

    private void Awake()
    {
        w = prefabImg.GetComponent<RectTransform>().rect.width;
        h = prefabImg.GetComponent<RectTransform>().rect.height+20;
    }

    private void OnEnable()
    {
        BackBtn.pageState = PageState.daYangJian;
        print(tempURL + "KKK");
        // Old thumbnails are destroyed and the count is reset only when tempURL is set.
        if (tempURL != null)
        {
            foreach (var o in Imgs)
            {
                Destroy(o);
            }
            Imgs.Clear();
            height = 0;
            JsonData.MaterialModel mo = null;
            // tempURL is the cache key; when it has no entry, or the entry has no
            // MaterialResource, a fixed fallback path is requested instead.
            if (JsonData.cacheData.TryGetValue(tempURL, out mo))
            {
                if (mo.MaterialResource!=null)
                {
                    // The DownData overload taking DownLoadAssetManager.DownCache is chosen here
                    // by the delegate type that Download expects.
                    DownLoadAssetManager.Download(JsonData.IP + mo.MaterialResource, DownData);
                }
                else
                {
                    DownLoadAssetManager.Download(JsonData.IP + "/Image/mat/女中靴_01.txt", DownData);
                }
            }
            else
            {
                DownLoadAssetManager.Download(JsonData.IP + "/Image/mat/女中靴_01.txt", DownData);
            }
        }
        else
        {
            DownLoadAssetManager.Download(JsonData.IP + "/Image/mat/女中靴_01.txt", DownData);
        }

        NetWork.GetInstance().StartCoroutine(NetWork.GetInstance().PostMaterialModel(PostMaterialModelAnalysis, 0, 0, 0, 1, "", 0));
    }

    private void PostMaterialModelAnalysis(JsonData.ThreeData jsonData)
    {
        foreach (var t in jsonData.data)
        {
            if (t.ImgUrl != null && t.ImgUrl.Length > 5)
            {
                // These entries are keyed by the bare ImgUrl, which matches the object names that
                // ChangeModel looks up.
                if (!JsonData.cacheData.ContainsKey(t.ImgUrl))
                {
                    JsonData.cacheData.Add(t.ImgUrl, t);
                }
                DownProofingImage(JsonData.IP + t.ImgUrl, t);
            }
        }
    }

    private void DownData(DownLoadAssetManager.DownCache data)
    {

    }

    private void DownProofingImage(string url,JsonData.MaterialModel mt)
    {
        DownLoadManager.Download(url, DownData, mt);
    }

    private void DownData(DownLoadManager.DownCache data)
    {
        GameObject go = Instantiate(prefabImg);
        go.SetActive(true);
        // Sizes the content to fit: with a 100-unit prefab h is 120, and three thumbnails make
        // parentT 360 high.
        height++;
        go.transform.parent = parentT.transform;
        go.GetComponent<RawImage>().texture = data.tx;
        go.transform.localScale = new Vector3(1, 1, 1);
        // The name doubles as the cache key that ChangeModel reads back.
        go.name = data.mt.ImgUrl;
        Imgs.Add(go);
        parentT.GetComponent<RectTransform>().sizeDelta = new Vector2(0, h * height);
        // The lambda captures go, so each button passes its own thumbnail.
        go.AddComponent<Button>().onClick.AddListener(() =>
        {
            ChangeModel(go);
        });
    }

    private void ChangeModel(GameObject go)
    {
        JsonData.MaterialModel mt = null;
        if (JsonData.cacheData.TryGetValue(go.name,out mt))
        {
            DownLoadAssetManager.Download(JsonData.IP + mt.MaterialResource, DownData,mt);
            // The thumbnail texture is applied right away, without waiting for the requested
            // resource.
            ChangeMat(go);
        }
    }

    private void ChangeMat(GameObject go)
    {
        // This overload returns only active objects, ModuleManager itself included.
        Transform[] trans = GameObject.Find("ModuleManager").GetComponentsInChildren<Transform>();
        foreach (var t in trans)
        {
            if ((t.GetComponent<Renderer>() != null))
            {
                // Every renderer found gets the thumbnail as its main texture and a white tint, so
                // an earlier tint no longer colours it.
                t.GetComponent<Renderer>().material.SetTexture("_MainTex", go.GetComponent<RawImage>().texture);
                t.GetComponent<Renderer>().material.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Thumbnails created by DownData, kept so that OnEnable can destroy them.
    /// </summary>
    List<GameObject> Imgs = new List<GameObject>();
}
