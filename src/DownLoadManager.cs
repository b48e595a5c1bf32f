using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Texture downloads, each a coroutine on this object. TerminationDown drops every running one, so
/// no late callback lands in the next section.
/// </summary>
public class DownLoadManager : MonoSingleton<DownLoadManager>
{
    public class DownCache
    {
        public Texture2D tx;
        /// <summary>
        /// The full url, IP included
        /// </summary>
        public string url;
        public JsonData.MaterialModel mt;
        public JsonData.ColorData ColorData;
    }

    /// <summary>
    /// Tickets of the downloads that hand on in the order they were asked for
    /// </summary>
    private static int queued, handed;

    public static void Download(string url, Action<DownCache> back, JsonData.MaterialModel mt = null, JsonData.ColorData colorData = null, Action<float> progress = null, Action<string> error = null, bool inOrder = false)
    {
        GetInstance().StartCoroutine(Down(url, back, mt, colorData, progress, error, inOrder ? ++queued : 0));
    }

    static IEnumerator Down(string url, Action<DownCache> back, JsonData.MaterialModel mt, JsonData.ColorData colorData, Action<float> progress, Action<string> error, int ticket)
    {
        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(url))
        {
            AsyncOperation operation = request.SendWebRequest();
            // An ordered download waits for the ones queued before it.
            while (!operation.isDone || ticket > handed + 1)
            {
                if (progress != null)
                {
                    progress(request.downloadProgress);
                }
                yield return null;
            }
            if (ticket > 0)
            {
                handed++;
            }
            if (request.result != UnityWebRequest.Result.Success)
            {
                print(url + " " + request.error);
                if (error != null)
                {
                    error(request.error);
                }
                yield break;
            }
            back(new DownCache { tx = DownloadHandlerTexture.GetContent(request), url = url, mt = mt, ColorData = colorData });
        }
    }

    public static void TerminationDown()
    {
        GetInstance().StopAllCoroutines();
        handed = queued;
    }
}
