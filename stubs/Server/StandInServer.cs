// Stand-in for the company's material-library server: the client's routes over data.json, on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;

/// <summary>
/// Serves http://127.0.0.1:port/ until disposed, with its own favourites seeded from data.json
/// </summary>
public class StandInServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Data data;
    readonly List<MenuItem> menu = new List<MenuItem>();
    readonly object company, gate = new object();
    readonly Dictionary<string, string[]> pages = new Dictionary<string, string[]>(); // path → title, text
    readonly Dictionary<int, HashSet<int>> materialFavs = new Dictionary<int, HashSet<int>>(), colourFavs = new Dictionary<int, HashSet<int>>();

    public int Port { get; }
    /// <summary>
    /// "http://127.0.0.1:port" without a trailing slash, like the client's JsonData.IP
    /// </summary>
    public string Url { get; }

    public StandInServer(int port)
    {
        data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
        foreach (var f in data.favourites)
        {
            materialFavs[f.Key] = new HashSet<int>(f.Value.materials);
            colourFavs[f.Key] = new HashSet<int>(f.Value.colours);
        }
        var ids = new Dictionary<int, int>();
        var infos = new List<Info>();
        var webs = new Dictionary<int, List<WebItem>>();
        var videos = new Dictionary<int, List<Video>>();
        foreach (var n in data.news)
        {
            ids[n.id] = n.kind;
            if (n.kind == 1)
            {
                webs[n.id] = n.items.ToObject<List<WebItem>>();
                webs[n.id].ForEach(w => pages[w.TextLinkaddress] = new[] { w.TextName, n.Name + " " + n.Name_English });
            }
            else if (n.kind == 2) videos[n.id] = n.items.ToObject<List<Video>>();
            else foreach (var i in n.items.ToObject<List<Info>>())
            {
                i.CompanyInformationId = n.id;
                infos.Add(i);
                if (i.ContentTtype != 2) continue;
                pages[i.LinkAddress] = new[] { n.Name, "企业资讯" };
                pages[i.LinkAddress_English] = new[] { n.Name_English, "Company news" };
            }
        }
        company = new { inforCompanyIDs = ids, informations = infos, inforCompanys = webs, inforCompanyVideos = videos };
        data.trends.ForEach(t => pages[t.LinkAddress] = new[] { t.Title, t.UserName + " " + t.CreateTime });
        foreach (var m in data.menu)
        {
            menu.Add(m);
            if (m.Data == "56") menu.AddRange(data.news.Select(n => new MenuItem { Name = n.Name, Name_English = n.Name_English, Data = "56_" + n.id }));
        }
        menu.ForEach(m => m.Icon ??= "icon_" + m.Data.Split('_')[0]);

        Port = port;
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                _ = Task.Run(() => Handle(context));
            }
        });
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Dispose() => listener.Close();

    void Handle(HttpListenerContext context)
    {
        var response = context.Response;
        try
        {
            var (type, body) = Answer(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), Form(context.Request));
            if (body == null) (response.StatusCode, type, body) = (404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            try { response.StatusCode = 500; } catch { }
        }
        finally
        {
            try { response.Close(); } catch { }
        }
    }

    (string, byte[]) Answer(string path, Dictionary<string, string> form)
    {
        int Int(string name) => form.TryGetValue(name, out var s) && int.TryParse(s, out var v) ? v : 0;
        int one = Int("one"), two = Int("two"), three = Int("three"), cid = Int("cid"), id = Int("id");
        string key = form.GetValueOrDefault("keyword");
        lock (gate)
        {
            var mine = materialFavs.GetValueOrDefault(cid) ?? new HashSet<int>();
            switch (path)
            {
                case "/api/PostMaterialModel":
                    return Json(data.materials.Where(m => InClass(m.Path, one, two, three)
                        && (Int("proofing") != 1 || !string.IsNullOrEmpty(m.MaterialResource))
                        && (string.IsNullOrEmpty(key) || new[] { m.SampleName, m.SampleName_English, m.ThreeclassName, m.ThreeclassName_English, m.SampleNumber, m.PatternNumber }
                            .Any(s => s != null && s.Contains(key, StringComparison.OrdinalIgnoreCase)))
                        && (Int("collect") != 1 || mine.Contains(m.id))).Select(m => m.With(mine.Contains(m.id))));
                case "/api/PostColorCard":
                    mine = colourFavs.GetValueOrDefault(cid) ?? new HashSet<int>();
                    return Json(data.colourCards.Where(c => InClass(c.Path, one, two, three)).Select(c => c.With(mine.Contains(int.Parse(c.ColourAtlaId)))));
                case "/api/PostMaterial": case "/api/CancelMaterial": case "/api/ColorCardCollectionMaterial": case "/api/CancelColorCard":
                    var favs = path.Contains("Color") ? colourFavs : materialFavs;
                    if (!favs.TryGetValue(cid, out var set)) favs[cid] = set = new HashSet<int>();
                    if (path.Contains("Cancel")) set.Remove(id); else set.Add(id);
                    return Json(new { code = 0 }, false);
            }
        }
        switch (path)
        {
            case "/api/PostProductModel": return Json(data.books.Where(b => id == 0 || b.category == id));
            case "/api/GetTrends": return Json(data.trends);
            case "/api/GetMenu": return Json(menu);
            case "/api/GetCompanyInformation": return Json(company, false);
        }
        if (path.StartsWith("/Image/mat/") && path.EndsWith(".txt"))
        {
            var name = path.Substring("/Image/mat/".Length);
            var file = Path.Combine(AppContext.BaseDirectory, "wwwroot", "Image", "mat", name);
            return name == Path.GetFileName(name) && File.Exists(file) ? ("text/plain; charset=utf-8", File.ReadAllBytes(file)) : (null, null);
        }
        var size = Regex.Match(path, @"^/Image/.+_([1-9]\d{0,8})x([1-9]\d{0,8})\.png$");
        if (size.Success) return ("image/png", Png.Blank(Math.Min(int.Parse(size.Groups[1].Value), 4096), Math.Min(int.Parse(size.Groups[2].Value), 4096)));
        if (!pages.TryGetValue(path, out var page)) return (null, null);
        string title = WebUtility.HtmlEncode(page[0]), text = WebUtility.HtmlEncode(page[1]);
        return ("text/html; charset=utf-8", Encoding.UTF8.GetBytes($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{title}</title></head>\n<body><h1>{title}</h1><p>{text}</p></body></html>\n"));
    }

    /// <summary>
    /// Whether a class path like "1_2_3" is in one, two, three, where 0 means any
    /// </summary>
    static bool InClass(string path, params int[] wanted)
    {
        var parts = path.Split('_').Select(int.Parse).ToArray();
        return wanted.Select((w, i) => w == 0 || (i < parts.Length && parts[i] == w)).All(ok => ok);
    }

    static (string, byte[]) Json(object value, bool list = true) =>
        ("application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(list ? new { data = value } : value)));

    /// <summary>
    /// The query's and the url-encoded body's fields
    /// </summary>
    static Dictionary<string, string> Form(HttpListenerRequest request)
    {
        var text = request.Url.Query.TrimStart('?');
        if (request.HasEntityBody) using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text += "&" + reader.ReadToEnd();
        var form = new Dictionary<string, string>();
        string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
        foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int at = pair.IndexOf('=');
            form[Decode(at < 0 ? pair : pair[..at])] = at < 0 ? "" : Decode(pair[(at + 1)..]);
        }
        return form;
    }
}
