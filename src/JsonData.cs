/*
 * Static fields hold app-wide settings, the current search mode, caches keyed by full image url
 * and the company news, and the nested classes are the shapes Json.NET fills from the server's
 * replies. Views read and write these fields directly: MainWindow swaps in the news collections,
 * and AddContrast fills contrastTexture using stepCount as its slot counter. The first touch of
 * any JsonData member runs the static constructor. If the settings file is missing or unreadable,
 * that first touch throws a TypeInitializationException and JsonData stays unusable afterward.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Shared state of the game and the server's models; the JSON field names are the C# names.
/// IP, cid, isChinese and the price flags come from StreamingAssets/settings.json.
/// </summary>
public static class JsonData
{
    public static string IP;
    public static int cid;
    public static bool isChinese;
    public static bool Viewguideprice;
    public static bool Viewpricerange;

    static JsonData()
    {
        var path = Path.Combine(Application.streamingAssetsPath, "settings.json");
        // PopulateObject sets only the keys present in the file, so a missing key leaves its
        // static at null, 0 or false. Under Json.NET's default settings, a key that Settings lacks
        // is ignored.
        JsonConvert.PopulateObject(File.ReadAllText(path), new Settings());
    }

    /// <summary>
    /// 配置文件, each property writes its static field
    /// </summary>
    class Settings
    {
        /// <summary>
        /// Setter only: Json.NET writes through it straight into the static field, so the Settings
        /// instance itself keeps nothing.
        /// </summary>
        public string IP { set { JsonData.IP = value; } }
        public int cid { set { JsonData.cid = value; } }
        public bool isChinese { set { JsonData.isChinese = value; } }
        public bool Viewguideprice { set { JsonData.Viewguideprice = value; } }
        public bool Viewpricerange { set { JsonData.Viewpricerange = value; } }
    }

    /// <summary>
    /// SearchCard routes a search by this value: HuaWen goes to PageHuaWenSearch, and any other
    /// value goes to PageYangPinSearch.
    /// </summary>
    public enum MathType
    {
        HuaWen,
        YangPin,
    }

    public static MathType mathType = MathType.YangPin;
    public static bool isHuaWen = true;
    public static bool isYangPin = true;
    /// <summary>
    /// Next free compare-bar slot. AddContrast fills contrastImgs at this index and then increments
    /// it, and refuses further adds once it equals the slot count. ContrastInit sets it back to 0.
    /// </summary>
    public static int stepCount;
    public static ThreeData jsonDataProofing;

    /// <summary>
    /// Full image url (IP+ImgUrl) to its material
    /// </summary>
    public static Dictionary<string, MaterialModel> cacheData = new Dictionary<string, MaterialModel>();
    public static Dictionary<string, string> ImageNames = new Dictionary<string, string>();
    public static Dictionary<string, bool> ColorIsCollects = new Dictionary<string, bool>();
    /// <summary>
    /// AddContrast checks this by url, so one image enters the compare bar only once, and a second
    /// click on the same tile's ContrastBtn does nothing.
    /// </summary>
    public static Dictionary<string, DownLoadManager.DownCache> contrastTexture = new Dictionary<string, DownLoadManager.DownCache>();

    /// <summary>
    /// 企业资讯: entry id to its kind (1 web list, 2 video list, 3 single video or page)
    /// </summary>
    public static Dictionary<int, int> inforCompanyIDs = new Dictionary<int, int>();
    /// <summary>
    /// MainWindow replaces inforCompanyIDs, this list, inforCompanys and inforCompanyVideos with
    /// the server's collections before requesting the menu. Until that reply arrives they are the
    /// empty ones made here.
    /// </summary>
    public static List<CompanyInformationModel> informations = new List<CompanyInformationModel>();
    public static Dictionary<int, List<CompanyInformationTextModel>> inforCompanys = new Dictionary<int, List<CompanyInformationTextModel>>();
    public static Dictionary<int, List<CompanyInformationVideoModel>> inforCompanyVideos = new Dictionary<int, List<CompanyInformationVideoModel>>();
    public static Dictionary<string, CompanyInformationTextModel> inforCompanysDir = new Dictionary<string, CompanyInformationTextModel>();
    public static Dictionary<string, CompanyInformationVideoModel> inforCompanyVideosDir = new Dictionary<string, CompanyInformationVideoModel>();

    /// <summary>
    /// AddContrast falls back when a sample field is null: a pattern with SampleNumber null and
    /// PatternNumber set shows its PatternNumber, and a null SampleName shows ThreeclassName.
    /// </summary>
    public class MaterialModel
    {
        public int id;
        public string ImgUrl;
        public string OriginalImgUrl;
        public string SampleName;
        public string SampleName_English;
        public string SampleNumber;
        public string ThreeclassName;
        public string ThreeclassName_English;
        public string PatternNumber;
        public string Guideprice;
        public string Pricerange;
        public string CategoryList;
        public string CategoryList_English;
        public string Matter;
        public string MaterialResource;
        public bool isCollect;
    }

    public class ThreeData
    {
        public List<MaterialModel> data = new List<MaterialModel>();
    }

    public class ColorData
    {
        public string ColourAtlaId;
        public string ColourAtlaNumber;
        public string ColourAtlaName;
        public string ColourAtlaName_English;
        public string ColourValue;
        public string ColourImg;
        public bool isCollect;
    }

    public class ColorList
    {
        public List<ColorData> data = new List<ColorData>();
    }

    public class TrendsModel
    {
        public string Title;
        public string UserName;
        public string CreateTime;
        public string LinkAddress;
    }

    public class GetTrendsData
    {
        public List<TrendsModel> data = new List<TrendsModel>();
    }

    public class MaterialcategoryBookModel
    {
        public int id;
        public string BookName;
        public string BookName_English;
        public string CoverImg;
    }

    public class MaterialcategoryBookModelData
    {
        public List<MaterialcategoryBookModel> data = new List<MaterialcategoryBookModel>();
    }

    public class CompanyInformationModel
    {
        public int CompanyInformationId;
        public int ContentTtype;
        public string LinkAddress;
        public string LinkAddress_English;
    }

    public class CompanyInformationTextModel
    {
        public string TextName;
        public string TextLinkaddress;
        public string ImgLinkaddress;
    }

    public class CompanyInformationVideoModel
    {
        public string VideoName;
        public string VideoName_English;
        public string VideoLinkaddress;
        public string VideoLinkaddress_English;
        public string ImgLinkaddress;
    }

    /// <summary>
    /// The company news as the server sends it, field for field the statics above
    /// </summary>
    public class CompanyInformationData
    {
        /// <summary>
        /// MainWindow assigns each of these to the JsonData static of the same name, so the statics
        /// then share these instances rather than copies.
        /// </summary>
        public Dictionary<int, int> inforCompanyIDs = new Dictionary<int, int>();
        public List<CompanyInformationModel> informations = new List<CompanyInformationModel>();
        public Dictionary<int, List<CompanyInformationTextModel>> inforCompanys = new Dictionary<int, List<CompanyInformationTextModel>>();
        public Dictionary<int, List<CompanyInformationVideoModel>> inforCompanyVideos = new Dictionary<int, List<CompanyInformationVideoModel>>();
    }

    /// <summary>
    /// 菜单: Data is the item's path, "one_two_three"; an item's parent has the path without its last part
    /// </summary>
    public class MenuModel
    {
        public string Icon;
        public string Name;
        public string Name_English;
        /// <summary>
        /// MenuAnalysis splits at the last underscore: "2_5_1" is added under the item "2_5", and a
        /// value with no underscore becomes a root. A parent must appear earlier in the list, or
        /// the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public string Data;
    }

    public class MenuData
    {
        public List<MenuModel> data = new List<MenuModel>();
    }
}
