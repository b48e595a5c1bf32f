using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Requests to the company's server at JsonData.IP. Each answer is parsed into its model and
/// handed to the callback; a failed request only prints its error.
/// </summary>
public class NetWork : MonoSingleton<NetWork>
{
    /// <summary>
    /// Materials of the category path (0 means any), only those with a MaterialResource when
    /// proofing is 1, matching the keyword, and only cid's favourites when collect is 1.
    /// </summary>
    public IEnumerator PostMaterialModel(Action<JsonData.ThreeData> back, int one, int two, int three, int proofing, string keyword, int collect)
    {
        return Post("/api/PostMaterialModel", Form("one", one, "two", two, "three", three, "proofing", proofing, "keyword", keyword, "collect", collect, "cid", JsonData.cid), back);
    }

    /// <summary>
    /// 领域: the category books of a category, 0 for all
    /// </summary>
    public IEnumerator PostProductModel(Action<JsonData.MaterialcategoryBookModelData> back, int id)
    {
        return Post("/api/PostProductModel", Form("id", id), back);
    }

    public IEnumerator PostColorCard(Action<JsonData.ColorList> back, int one, int two, int three)
    {
        return Post("/api/PostColorCard", Form("one", one, "two", two, "three", three, "cid", JsonData.cid), back);
    }

    public IEnumerator GetTrends(Action<JsonData.GetTrendsData> back)
    {
        return Post("/api/GetTrends", null, back);
    }

    public IEnumerator GetMenu(Action<JsonData.MenuData> back)
    {
        return Post("/api/GetMenu", null, back);
    }

    public IEnumerator GetCompanyInformation(Action<JsonData.CompanyInformationData> back)
    {
        return Post("/api/GetCompanyInformation", null, back);
    }

    public IEnumerator PostMaterial(int cid, int id)
    {
        return Post<object>("/api/PostMaterial", Form("cid", cid, "id", id), null);
    }

    public IEnumerator CancelMaterial(int cid, int id)
    {
        return Post<object>("/api/CancelMaterial", Form("cid", cid, "id", id), null);
    }

    public IEnumerator ColorCardCollectionMaterial(int cid, int id)
    {
        return Post<object>("/api/ColorCardCollectionMaterial", Form("cid", cid, "id", id), null);
    }

    public IEnumerator CancelColorCard(int cid, int id)
    {
        return Post<object>("/api/CancelColorCard", Form("cid", cid, "id", id), null);
    }

    static WWWForm Form(params object[] fields)
    {
        WWWForm form = new WWWForm();
        for (int i = 0; i < fields.Length; i += 2)
        {
            form.AddField((string)fields[i], Convert.ToString(fields[i + 1]));
        }
        return form;
    }

    /// <summary>
    /// GET without a form, POST with one
    /// </summary>
    IEnumerator Post<T>(string route, WWWForm form, Action<T> back)
    {
        using (UnityWebRequest request = form == null ? UnityWebRequest.Get(JsonData.IP + route) : UnityWebRequest.Post(JsonData.IP + route, form))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                print(route + " " + request.error);
                yield break;
            }
            if (back != null)
            {
                back(JsonConvert.DeserializeObject<T>(request.downloadHandler.text));
            }
        }
    }
}
