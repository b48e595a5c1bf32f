// Stand-in for the Unity engine: UnityEngine.Networking over one shared HttpClient.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

    static readonly HttpClient s_client = new();
    readonly string m_method;
    readonly WWWForm m_form;
    readonly CancellationTokenSource m_cts = new();
    bool m_sent;
    // Written last by the worker thread; the other results are only read after it is true.
    volatile bool m_done;

    internal UnityWebRequest(string url, string method, WWWForm form, DownloadHandler handler)
    {
        this.url = url;
        m_method = method;
        m_form = form;
        downloadHandler = handler;
    }

    public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", null, new DownloadHandler());
    public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, "POST", formData, new DownloadHandler());

    public string url { get; set; }
    public DownloadHandler downloadHandler { get; set; }
    public bool isDone => m_done;
    /// <summary>
    /// Stays 0 until the request finishes and then jumps to 1. Unity reports partial progress while
    /// data arrives.
    /// </summary>
    public float downloadProgress => m_done ? 1f : 0f;
    public long responseCode { get; private set; }
    public string error { get; private set; }
    public Result result { get; private set; }

    public UnityWebRequestAsyncOperation SendWebRequest()
    {
        // A second call here just returns another operation for the same request, whereas Unity
        // throws InvalidOperationException when a request is sent again.
        if (!m_sent)
        {
            m_sent = true;
            Task.Run(Run);
        }
        return new UnityWebRequestAsyncOperation(this);
    }

    async Task Run()
    {
        try
        {
            using var msg = new HttpRequestMessage(new HttpMethod(m_method), new Uri(url));
            if (m_form != null) msg.Content = new FormUrlEncodedContent(m_form.m_fields);
            using var resp = await s_client.SendAsync(msg, m_cts.Token);
            byte[] data = await resp.Content.ReadAsByteArrayAsync(m_cts.Token);
            responseCode = (long)resp.StatusCode;
            if (downloadHandler != null) downloadHandler.m_data = data;
            if (downloadHandler is DownloadHandlerTexture t && t.m_url == null) t.m_url = url;
            if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + (resp.ReasonPhrase ?? resp.StatusCode.ToString());
            result = resp.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
        }
        catch (Exception e)
        {
            error = e.Message;
            result = Result.ConnectionError;
        }
        m_done = true;
    }

    public void Dispose()
    {
        // This stub only cancels an unfinished transfer and frees nothing, unlike Unity, which
        // also releases the request's native resources.
        if (!m_done) m_cts.Cancel();
    }
}

public class UnityWebRequestAsyncOperation : AsyncOperation
{
    internal UnityWebRequestAsyncOperation(UnityWebRequest request) => webRequest = request;
    public UnityWebRequest webRequest { get; }
    public override bool isDone => webRequest.isDone;
    public override float progress => webRequest.downloadProgress;
}

public class DownloadHandler
{
    internal byte[] m_data;
    public byte[] data => m_data;
    public string text
    {
        get
        {
            if (m_data == null) return "";
            int bom = m_data.Length >= 3 && m_data[0] == 0xEF && m_data[1] == 0xBB && m_data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(m_data, bom, m_data.Length - bom);
        }
    }
}

public class DownloadHandlerTexture : DownloadHandler
{
    internal string m_url;
    Texture2D m_texture;

    // Made on first read (main thread). Non-PNG data leaves the size at 2x2.
    public Texture2D texture
    {
        get
        {
            if (m_texture is null && m_data != null)
            {
                string u = m_url ?? "";
                int q = u.IndexOfAny(new[] { '?', '#' });
                if (q >= 0) u = u.Substring(0, q);
                m_texture = new Texture2D(2, 2) { name = Uri.UnescapeDataString(u.Substring(u.LastIndexOf('/') + 1)) };
                m_texture.LoadImage(m_data);
            }
            return m_texture;
        }
    }

    public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
}

public static class UnityWebRequestTexture
{
    public static UnityWebRequest GetTexture(string uri)
    {
        return new UnityWebRequest(uri, "GET", null, new DownloadHandlerTexture { m_url = uri });
    }
}
