/*
 * Builds the company video tiles. DownImage requests an image by its path under JsonData.IP, and
 * each finished download becomes a tile showing that texture, named by the download URL. The same
 * URL keys JsonData.inforCompanyVideosDir, whose names label the tile in the current language and
 * are recorded in both directions in JsonData.ImageNames. VideoBtn looks a video up by object name
 * in that same dictionary. UpdateImage destroys and forgets all tiles, and disabling the component
 * hides its Movies child.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompanyVideos : MonoSingleton<CompanyVideos>
{
    public GameObject uiPrefab;
    public GameObject parentUi;

    List<GameObject> uiLists = new List<GameObject>();

    /// <summary>
    /// 增加企业风采里面的数据
    /// </summary>
    /// <param name="data"></param>
    public void AddScrollImage(DownLoadManager.DownCache data)
    {
        GameObject go = Instantiate(uiPrefab);
        // Assigning parent keeps the world transform, so the scale is reset to 1 after
        // reparenting.
        go.transform.parent = parentUi.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.GetComponent<RawImage>().texture = data.tx;
        go.name = data.url;


        // A tile whose URL has no entry in the dictionary keeps the name text from the prefab.
        if (JsonData.inforCompanyVideosDir.TryGetValue(data.url, out JsonData.CompanyInformationVideoModel data1))
        {
            if (JsonData.isChinese)
            {
                go.transform.Find("Name").GetComponent<Text>().text = data1.VideoName;
                // The native-to-English pair is added only if the native name is absent, and the
                // reverse pair only if the English name is absent, so pairs already recorded by
                // other panels are kept.
                if (!JsonData.ImageNames.ContainsKey(data1.VideoName))
                {
                    JsonData.ImageNames.Add(data1.VideoName, data1.VideoName_English);
                    if (!JsonData.ImageNames.ContainsKey(data1.VideoName_English))
                    {
                        JsonData.ImageNames.Add(data1.VideoName_English, data1.VideoName);
                    }

                }
            }
            else
            {
                go.transform.Find("Name").GetComponent<Text>().text = data1.VideoName_English;
                if (!JsonData.ImageNames.ContainsKey(data1.VideoName_English))
                {

                    JsonData.ImageNames.Add(data1.VideoName_English, data1.VideoName);
                    if (!JsonData.ImageNames.ContainsKey(data1.VideoName))
                    {
                        JsonData.ImageNames.Add(data1.VideoName, data1.VideoName_English);
                    }
                }

            }
        }

        go.SetActive(true);
        uiLists.Add(go);
    }

    void DownData(DownLoadManager.DownCache data)
    {
        AddScrollImage(data);
    }

    /// <summary>
    /// 请求资源
    /// </summary>
    /// <param name="url"></param>
    public void DownImage(string url)
    {
        // Tiles are added in the order the downloads complete, not the order of these calls.
        DownLoadManager.Download(JsonData.IP + url, DownData);
    }



    /// <summary>
    /// Destroys every tile added so far and forgets them.
    /// </summary>
    public void UpdateImage()
    {
        foreach (var item in uiLists)
        {
            Destroy(item);
        }
        uiLists.Clear();
    }

    void OnDisable()
    {
        // Closing the panel also hides the Movies child.
        transform.Find("Movies").gameObject.SetActive(false);
    }
}
