/*
 * Checks the news section under item 56, whose children each open one kind of content: a single
 * video, a browser page, a web list or a video list. The browser is checked through its Url and
 * the videos through their VideoPlayer url and play state.
 */
using UnityEngine;
using UnityEngine.Video;
using ZenFulcrum.EmbeddedBrowser;
using Xunit;

namespace Tests
{
    public class NewsTests : Game
    {
        static string Page()
        {
            return Get<Browser>("企业资讯/Browser").Url;
        }

        [Fact]
        public void NewsShowsASingleVideoAPageOrAWebListThatOpensAndCloses()
        {
            Do("click 56/ClickBtn", "click 56_60/ClickBtn");
            VideoPlayer player = Get<VideoPlayer>("企业资讯/Video/Movie/Video Player");
            Assert.Equal(JsonData.IP + "/Video/news_60.mp4", player.url);
            Assert.True(player.isPlaying);
            // Opening a page item must remove the video rather than show both.
            Do("click 56_61/ClickBtn");
            Assert.Equal(JsonData.IP + "/Html/news/61.html", Page());
            Assert.Null(Find("企业资讯/Video"));

            Do("click 56_62/ClickBtn");
            // The web list replaces the browser; each tile is named by its image URL and holds a
            // Name text.
            Until(() => Names("WebList/Content").Length == 5);
            Assert.Null(Find("企业资讯/Browser"));
            string tile = Url("web_2_320x240.png");
            Assert.Equal("广州鞋展 Guangzhou shoe fair", Shown(tile + "/Name"));
            // A tile opens its page in the browser and hides the list, and WebExit must reverse
            // both.
            Do("click " + tile);
            Assert.Equal(JsonData.IP + "/Html/web/2.html", Page());
            Assert.Null(Find("WebList"));
            Do("click WebExit");
            Assert.NotNull(Find("WebList"));
            Assert.Null(Find("企业资讯/Browser"));

            // Item 56_64 leaves the panel with the Browser as its only active child.
            Do("click 56_64/ClickBtn");
            Assert.Equal(new[] { "Browser" }, Names("企业资讯"));
        }

        [Fact]
        public void AVideoListPlaysPausesGoesFullScreenAndCloses()
        {
            Do("click 56/ClickBtn", "click 56_63/ClickBtn");
            Until(() => Names("VideoList/Content").Length == 5);
            // The video played is the one belonging to the clicked tile.
            Do("click " + Url("video_2_320x180.png"));
            VideoPlayer player = Get<VideoPlayer>("VideoList/Movies/Movie/Video Player");
            Assert.Equal(JsonData.IP + "/Video/v2.mp4", player.url);
            Do("click VideoList/Movies/Control/PlayBtn");
            Assert.True(player.isPlaying);
            Do("click VideoList/Movies/Control/PauseBtn");
            Assert.True(player.isPaused);
            RectTransform movie = Get<RectTransform>("VideoList/Movies/Movie");
            // StopBtn enlarges the movie from 960x540 to 1920x1080 and hides Tree and Header;
            // StopBtnFull restores all three.
            Do("click VideoList/Movies/Control/StopBtn");
            Assert.Equal(new Vector2(1920, 1080), movie.sizeDelta);
            Assert.Null(Find("Tree"));
            Assert.Null(Find("Header"));
            Do("click BgFull/Movies/StopBtnFull");
            Assert.Equal(new Vector2(960, 540), movie.sizeDelta);
            Assert.NotNull(Find("Tree"));
            Assert.NotNull(Find("Header"));
            Do("click VideoList/Movies/Control/ExitBtn");
            Assert.Null(Find("VideoList/Movies"));
        }
    }
}
