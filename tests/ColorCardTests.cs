/*
 * Drives the app with text commands such as click, hover and leave, uses Until to wait for content
 * that loads asynchronously, and checks the resulting objects and the static JsonData tables. The
 * first test covers the colour-card page: four cards, a hover detail that appears and goes away, a
 * favourite toggle stored in ColorIsCollects, paging while an image card is still loading, and a
 * favourite that survives a redraw. The second test feeds FreshScrollImageData directly to check
 * how ImageNames records names. The third opens a trend article in the embedded browser and
 * returns to the list. EnglishTests repeats label and tip checks with English overridden to true.
 */
using Xunit;

namespace Tests
{
    public class ColorCardTests : Game
    {
        [Fact]
        public void ColourCardsShowTheirClassWithHoverDetailAndAFavouriteToggle()
        {
            // Section 46 then subsection 46_47. The cards arrive asynchronously, hence the wait
            // for four names.
            Do("click 46/ClickBtn", "click 46_47/ClickBtn");
            Until(() => Names("ColorContent").Length == 4);
            Assert.Equal(new[] { "中国红", "墨黑", "象牙白", "藏青" }, Names("ColorContent"));
            Assert.Equal("C8102E", ColorOf("中国红/1"));
            Do("hover 中国红");
            // The hover detail shows the value with '#', while ColorOf gives the bare hex.
            Assert.Equal(new[] { "JD-001", "#C8102E", "中国红" }, new[] { Shown("BianHao"), Shown("ColorValue"), Shown("ColorTitle") });
            Assert.Equal("C8102E", ColorOf("ColorCardImg"));
            // The Select child exists only while the pointer is over the card.
            Assert.NotNull(Find("中国红/Select"));
            Do("leave 中国红");
            Assert.Null(Find("中国红/Select"));

            // The button's sprite name reflects the favourite state, and the click also records it
            // in ColorIsCollects under the card's name.
            Assert.Equal("未收藏", Get<UnityEngine.UI.Image>("象牙白/CollectionBtn").sprite.name);
            Do("click 象牙白/CollectionBtn");
            Assert.Equal("收藏", Get<UnityEngine.UI.Image>("象牙白/CollectionBtn").sprite.name);
            Assert.True(JsonData.ColorIsCollects["象牙白"]);
            // 57 with ColorTab is the favourites view, where the favourited card must appear.
            Do("click 57/ClickBtn", "click ColorTab");
            Until(() => Find("ColorView/Content/象牙白") != null);

            // The next page is asked for before the image card of the first has arrived.
            Do("click 46/ClickBtn", "click 46_48/ClickBtn");
            // Waits at most 250 frames for 薄荷绿 but does not fail if it never comes. The page-down
            // click can therefore happen while the first page's image card is still loading.
            for (int i = 0; i < 250 && Find("ColorContent/薄荷绿") == null; i++)
            {
                Example.Commands.Frame();
            }
            Do("click 色卡/Colors/Pages/DownBtn");
            // 2/3 means page two of three. All three conditions are needed before the page counts
            // as redrawn.
            Until(() => Names("ColorContent").Length == 4 && Find("ColorContent/焦糖") != null && Shown("色卡/Colors/Pages/PageCount") == "2/3");
            // Gives a late response for the first page time to land, so the next assertion shows
            // it did not leak into page two.
            Run("wait 0.2");
            Assert.Equal(new[] { "樱花粉", "电光蓝", "荧光绿", "焦糖" }, Names("ColorContent"));
            // 荧光绿 has no English name, so its entry is the name followed by "No Data".
            Assert.Equal("荧光绿No Data", JsonData.ImageNames["荧光绿"]);

            // The favourite of an image card stays after its page is drawn again.
            Do("click 色卡/Colors/Pages/UpBtn");
            Until(() => Find("ColorContent/薰衣草") != null);
            // Favourite, then page away and back so the card is drawn again from data.
            Do("click 薰衣草/CollectionBtn", "click 色卡/Colors/Pages/DownBtn", "click 色卡/Colors/Pages/UpBtn");
            Until(() => Find("ColorContent/薰衣草") != null);
            Assert.Equal("收藏", Get<UnityEngine.UI.Image>("薰衣草/CollectionBtn").sprite.name);
        }

        /// <summary>
        /// ImageNames maps a colour's two names both ways; with no English name the value is the
        /// name and "No Data", with the same name there is one entry; a card with no name is "No Data".
        /// </summary>
        [Fact]
        public void ColourNamesAreRecordedBothWays()
        {
            Do("click 46/ClickBtn");
            Until(() => Names("ColorContent").Length == 4);
            // Uses the singleton directly. Init comes before any FreshScrollImageData call.
            ColorCard cards = ColorCard.GetInstance();
            cards.Init();
            cards.FreshScrollImageData(new JsonData.ColorData { ColourAtlaId = "91", ColourAtlaName = "甲", ColourAtlaName_English = "Jia", ColourValue = "#112233" });
            cards.FreshScrollImageData(new JsonData.ColorData { ColourAtlaId = "92", ColourAtlaName = "乙", ColourValue = "#112233" });
            cards.FreshScrollImageData(new JsonData.ColorData { ColourAtlaId = "93", ColourAtlaName = "Bing", ColourAtlaName_English = "Bing", ColourValue = "#112233" });
            cards.FreshScrollImageData(new JsonData.ColorData { ColourAtlaId = "94", ColourValue = "#112233" });
            // 甲/Jia map to each other. 乙 has no English name, so it maps to "乙No Data" and back.
            // Bing has the same name in both fields and keeps one self-mapping entry.
            Assert.Equal(new[] { "Jia", "甲", "乙No Data", "乙", "Bing" }, new[] { JsonData.ImageNames["甲"], JsonData.ImageNames["Jia"], JsonData.ImageNames["乙"], JsonData.ImageNames["乙No Data"], JsonData.ImageNames["Bing"] });
            Assert.Equal(new[] { "甲", "乙", "Bing", "No Data" }, Names("ColorContent"));
            // The nameless card is named "No Data", and its id string "94" is parsed to the
            // integer 94.
            Assert.Equal(94, Get<ColorCardBtn>("No Data").ColourAtlaId);
            // Data with only an image path gives an image card. It loads asynchronously, hence the
            // wait for a fifth name.
            cards.FreshScrollImageData(new JsonData.ColorData { ColourAtlaId = "95", ColourImg = "/Image/colour_8_200x200.png" });
            Until(() => Names("ColorContent").Length == 5);
            Assert.Equal("No Data", Names("ColorContent")[4]);
        }

        [Fact]
        public void TrendArticlesOpenInTheBrowserAndGoBackToTheList()
        {
            Do("click 46/ClickBtn", "click 46_55/ClickBtn");
            // Trend entries are named by their full article URL built on JsonData.IP.
            Until(() => Names("Trends/Scroll/Content").Length == 10);
            Assert.Equal("大地色回归 Earth tones", Shown(JsonData.IP + "/Html/trend/2.html/Title"));
            Do("click " + JsonData.IP + "/Html/trend/2.html");
            Assert.Equal(JsonData.IP + "/Html/trend/2.html", Get<ZenFulcrum.EmbeddedBrowser.Browser>("TrendBrowser").Url);
            // The list is removed while the browser is shown, and HideBrows reverses both.
            Assert.Null(Find("Trends/Scroll"));
            Do("click HideBrows");
            Assert.Null(Find("TrendBrowser"));
            Assert.NotNull(Find("Trends/Scroll"));
        }
    }

    public class EnglishTests : Game
    {
        /// <summary>
        /// Switches the run to English labels.
        /// </summary>
        protected override bool English => true;

        [Fact]
        public void EnglishNamesTheTreeAndTheCardsAndTipsShowTheFullName()
        {
            Assert.Equal("Sample books", Shown("12/Label"));
            Do("hover 12");
            Assert.Equal("Sample books", Shown("Tips/Name"));
            // The tip box is sized to its name's preferred width plus 40.
            Assert.Equal(Get<UnityEngine.UI.Text>("Tips/Name").preferredWidth + 40, Get<UnityEngine.RectTransform>("Tips").sizeDelta.x);
            Do("leave 12");
            Assert.Null(Find("Tips"));
            Do("click 46/ClickBtn", "click 46_47/ClickBtn");
            Until(() => Names("ColorContent").Length == 4);
            Assert.Equal("China red", Shown("中国红/1/Name"));

            // A video whose Chinese name is known under another English name still gets its tile.
            JsonData.ImageNames.Add("制革工艺", "Leather tanning");
            Do("click 56/ClickBtn", "click 56_63/ClickBtn");
            Until(() => Names("VideoList/Content").Length == 5);
            Assert.Equal("Tanning process", Shown(Url("video_1_320x180.png") + "/Name"));
        }
    }
}
