/*
 * Builds the company web tiles. Each finished download from DownImage becomes a tile whose Img
 * child shows the texture and whose object name is the download URL. When that URL keys
 * JsonData.inforCompanysDir, the entry's TextName labels the tile; WebBtn looks links up by object
 * name in the same dictionary. UpdateImage destroys the tiles made so far.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompanyWebs : MonoSingleton<CompanyWebs>
{
    public GameObject uiPrefab;
    public GameObject parentUi;

    /// <summary>
    /// 预置体集合
    /// </summary>
    List<GameObject> uiLists = new List<GameObject>();

    /// <summary>
    /// 增加企业风采里面的数据
    /// </summary>
    /// <param name="data"></param>
    public void AddScrollImage(DownLoadManager.DownCache data)
    {
        GameObject go = Instantiate(uiPrefab);
        go.transform.parent = parentUi.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.Find("Img").GetComponent<RawImage>().texture = data.tx;
        go.name = data.url;
        // Without a matching entry, the tile keeps the name text from the prefab.
        if (JsonData.inforCompanysDir.TryGetValue(data.url, out JsonData.CompanyInformationTextModel data1))
        {
            go.transform.Find("Name").GetComponent<Text>().text = data1.TextName; 
        }

        go.SetActive(true);
        uiLists.Add(go);
    }

    void DownData(DownLoadManager.DownCache data)
    {
        this.AddScrollImage(data);
    }

    /// <summary>
    /// 请求资源
    /// </summary>
    /// <param name="url"></param>
    public void DownImage(string url)
    {
        DownLoadManager.Download(JsonData.IP + url, DownData);
    }

    /// <summary>
    /// 动态更新
    /// </summary>
    public void UpdateImage()
    {
        foreach (var item in uiLists)
        {
            Destroy(item);
        }
    }
}
