using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GridTests : Game
    {
        [Fact]
        public void PatternsPageUpDownAndToATypedPage()
        {
            Do("click 1/ClickBtn");
            // Both conditions are awaited because the count text and the grid fill separately; 1/3
            // with four per page and a two-item last page means ten patterns, 4+4+2.
            Until(() => Shown("花纹/Pages/PageCount") == "1/3" && Names("花纹/Grid").Length == 4);
            Do("click 花纹/Pages/DownBtn");
            // Page two is detected by one of its images appearing under its URL name, not by the
            // count text.
            Until(() => Find(Url("hw105_300x400.png")) != null);
            Assert.Equal("2/3", Shown("花纹/Pages/PageCount"));
            // Typing 3 and pressing Go jumps straight to the last page, which holds the remaining
            // two patterns in order.
            Do("type 花纹/Pages/InputPage 3", "click 花纹/Pages/GoBtn");
            Until(() => Names("花纹/Grid").Length == 2);
            Assert.Equal(new[] { Url("hw109_300x400.png"), Url("hw110_640x480.png") }, Names("花纹/Grid"));
            // The out-of-range 4, the zero and the empty entry must each leave the pager on page
            // 3, and DownBtn on the last page must not move past it.
            foreach (string page in new[] { "4", "0", "" })
            {
                Do("type 花纹/Pages/InputPage " + page, "click 花纹/Pages/GoBtn", "click 花纹/Pages/DownBtn");
                Assert.Equal("3/3", Shown("花纹/Pages/PageCount"));
            }
            // UpBtn still steps back one page after those rejected entries.
            Do("click 花纹/Pages/UpBtn");
            Assert.Equal("2/3", Shown("花纹/Pages/PageCount"));
        }

        [Fact]
        public void SampleBooksPageTheirClass()
        {
            // Pressing UpBtn on the first page of class 12_13 must keep the pager at 1/3.
            Do("click 12/ClickBtn", "click 12_13/ClickBtn", "click 样品/YangPin/Pages/UpBtn");
            Until(() => Names("样品/YangPin/Grid").Length == 4);
            Assert.Equal("1/3", Shown("样品/YangPin/Pages/PageCount"));
            Do("type 样品/YangPin/Pages/InputPage 3", "click 样品/YangPin/Pages/GoBtn");
            // The third page holds one book, so the class has nine: 4+4+1.
            Until(() => Names("样品/YangPin/Grid").Length == 1);
            Assert.Equal(Url("yp209_640x480.png"), Names("样品/YangPin/Grid")[0]);
            // An empty ThreeData given straight to the sample pager replaces its list, so DownBtn
            // then finds nothing and the count reads 0/0.
            PageYangPin.GetInstance().FreshScrollImage(new JsonData.ThreeData());
            Do("click 样品/YangPin/Pages/DownBtn");
            Assert.Empty(Names("样品/YangPin/Grid"));
            Assert.Equal("0/0", Shown("样品/YangPin/Pages/PageCount"));
        }

        [Fact]
        public void CategoryBooksShowTheirCoversWithNames()
        {
            Do("click 12/ClickBtn", "click 12_28/ClickBtn", "click 12_28_29/ClickBtn");
            // Leaf 12_28_29 lists its books as covers under LinYu, four per page over three pages.
            Until(() => Shown("LinYu/Pages/PageCount") == "1/3" && Names("LinYu/Covers").Length == 4);
            Do("click LinYu/Pages/DownBtn");
            Until(() => Find(Url("book_5_300x400.png")) != null);
            // Each cover holds a Name child with the book's title.
            Assert.Equal("高跟鞋手册", Shown(Url("book_5_300x400.png") + "/Name"));
        }

        /// <summary>
        /// The pagers' rules: items without a usable ImgUrl are dropped, each kept item is cached
        /// under IP+ImgUrl once, the page count rounds up, an exact multiple adds no page, and no
        /// items give 0/0.
        /// </summary>
        [Fact]
        public void PagersCountPagesOfTheItemsWithAnImage()
        {
            Do("click 1/ClickBtn");
            Until(() => Shown("花纹/Pages/PageCount") == "1/3");
            // Eight usable items fill two pages of four; the three entries added after them test
            // the filters.
            JsonData.ThreeData data = new JsonData.ThreeData();
            for (int i = 0; i < 8; i++)
            {
                data.data.Add(new JsonData.MaterialModel { id = i, ImgUrl = "/Image/p" + i + "_10x10.png" });
            }
            data.data.Add(new JsonData.MaterialModel { ImgUrl = "/a.b" });
            data.data.Add(new JsonData.MaterialModel());
            // The cached model for hw101 is kept to show that a later item with the same URL does
            // not replace it.
            JsonData.MaterialModel first = JsonData.cacheData[Url("hw101_300x400.png")];
            data.data.Add(new JsonData.MaterialModel { id = 99, ImgUrl = "/Image/hw101_300x400.png" });
            TurnThePage.GetInstance().FreshScrollImage(data);
            // Eight usable items plus the hw101 one make nine, and nine over four per page rounds
            // up to 3.
            Assert.Equal("1/3", Shown("花纹/Pages/PageCount"));
            Assert.Same(first, JsonData.cacheData[Url("hw101_300x400.png")]);
            Assert.False(JsonData.cacheData.ContainsKey(JsonData.IP + "/a.b"));
            // Removing the three extras leaves exactly 8, which gives 2 pages rather than 3.
            data.data.RemoveRange(8, 3);
            TurnThePage.GetInstance().FreshScrollImage(data);
            Assert.Equal("1/2", Shown("花纹/Pages/PageCount"));
            data.data.Clear();
            TurnThePage.GetInstance().FreshScrollImage(data);
            Assert.Equal("0/0", Shown("花纹/Pages/PageCount"));
        }

        [Fact]
        public void SearchListsTheMatchesOfTheCurrentKind()
        {
            // Typing alone starts the search while samples are the current kind; five 牛皮 matches
            // give 1/2, with one on page two.
            Do("type SearchInput 牛皮");
            Until(() => Shown("YangPinPages/PageCount") == "1/2" && Names("Search/Grid").Length == 4);
            Do("click YangPinPages/DownBtn");
            Until(() => Names("Search/Grid").Length == 1);
            Assert.Equal(Url("yp205_640x480.png"), Names("Search/Grid")[0]);
            // After switching to patterns, SearchBtn runs the query, the results move to the
            // HuaWenPages pager and the sample pager is gone.
            Do("click 1/ClickBtn", "type SearchInput Paisley", "click SearchBtn");
            Until(() => Shown("HuaWenPages/PageCount") == "1/2");
            Assert.Null(Find("YangPinPages"));
            // A query with no matches must bring the count to 0/0.
            Do("type SearchInput zzz");
            Until(() => Shown("HuaWenPages/PageCount") == "0/0");
        }

        [Fact]
        public void FavouritesListSamplesPatternsAndColourCardsOfCid()
        {
            // Item 57 opens favourites on the samples tab; each tab has its own view and pager,
            // and switching tabs removes the previous view.
            Do("click 57/ClickBtn");
            Until(() => Shown("YangPinView/Pages/PageCount") == "1/3" && Names("YangPinView/Grid").Length == 4);
            Do("click HuaWenTab");
            Until(() => Shown("HuaWenView/Pages/PageCount") == "1/3" && Names("HuaWenView/Grid").Length == 4);
            Assert.Null(Find("YangPinView"));
            Do("click ColorTab");
            Until(() => Shown("ColorView/Pages/PageCount") == "1/3" && Names("ColorView/Content").Length == 4);
            Do("click ColorView/Pages/DownBtn");
            Until(() => Shown("ColorView/Pages/PageCount") == "2/3" && Names("ColorView/Content").Length == 4);
            // On the second colour page, the card 酒红 carries its number in a Num child.
            Assert.Equal("JD-007", Shown("ColorView/Content/酒红/Num"));
        }
    }
}
