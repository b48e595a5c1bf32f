// Stand-in for the company's server: the models of data.json, JSON names as the client's fields.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

class Material
{
    public int id;
    public string ImgUrl, OriginalImgUrl, SampleName, SampleName_English, SampleNumber, ThreeclassName, ThreeclassName_English,
        PatternNumber, Guideprice, Pricerange, CategoryList, CategoryList_English, Matter, MaterialResource;
    public bool isCollect;
    public string Path;
    public bool ShouldSerializePath() => false;
    public Material With(bool collect) { var m = (Material)MemberwiseClone(); m.isCollect = collect; return m; }
}

class ColourCard
{
    public string ColourAtlaId, ColourAtlaNumber, ColourAtlaName, ColourAtlaName_English, ColourValue, ColourImg;
    public bool isCollect;
    public string Path;
    public bool ShouldSerializePath() => false;
    public ColourCard With(bool collect) { var c = (ColourCard)MemberwiseClone(); c.isCollect = collect; return c; }
}

class Book
{
    public int id;
    public string BookName, BookName_English, CoverImg;
    public int category;
    public bool ShouldSerializecategory() => false;
}

class Trend { public string Title, UserName, CreateTime, LinkAddress; }

class MenuItem { public string Icon, Name, Name_English, Data; }

/// <summary>
/// A news entry: kind 3 items are Info, kind 1 WebItem, kind 2 Video
/// </summary>
class News
{
    public int id, kind;
    public string Name, Name_English;
    public JArray items = new JArray();
}

class Info { public int CompanyInformationId, ContentTtype; public string LinkAddress, LinkAddress_English; }

class WebItem { public string TextName, TextLinkaddress, ImgLinkaddress; }

class Video { public string VideoName, VideoName_English, VideoLinkaddress, VideoLinkaddress_English, ImgLinkaddress; }

class Favourites { public List<int> materials = new List<int>(), colours = new List<int>(); }

class Data
{
    public List<MenuItem> menu;
    public List<Material> materials;
    public List<Book> books;
    public List<ColourCard> colourCards;
    public List<Trend> trends;
    public List<News> news;
    public Dictionary<int, Favourites> favourites = new Dictionary<int, Favourites>();
}
