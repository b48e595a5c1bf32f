/*
 * Fetches a URL as text in a coroutine run on this singleton and passes the text, the URL and an
 * optional material to the callback. A failed request only prints the URL and error and never
 * calls back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads a material resource, the text the proofing room dresses its model from.
/// </summary>
public class DownLoadAssetManager : MonoSingleton<DownLoadAssetManager>
{
    public class DownCache
    {
        public string url;
        public string text;
        public JsonData.MaterialModel mt;
    }

    public static void Download(string url, Action<DownCache> back, JsonData.MaterialModel mt = null)
    {
        GetInstance().StartCoroutine(Down(url, back, mt));
    }

    static IEnumerator Down(string url, Action<DownCache> back, JsonData.MaterialModel mt)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                print(url + " " + request.error);
                yield break;
            }
            // mt is only carried through here, so the callback can tell which material the text is
            // for.
            back(new DownCache { url = url, text = request.downloadHandler.text, mt = mt });
        }
    }
}
