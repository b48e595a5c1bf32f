/*
 * Opens sample and pattern tiles into the BigMap detail view and checks image stepping, the field
 * rows, zoom, the enlarged view, the favourite toggle and which price rows appear for the two
 * JsonData price flags. Open clicks a tile by its URL name and waits for the step counter to show
 * the first image. BigMapImg reads the RawImage on BigMap's first child. The tests write static
 * state such as JsonData.Viewguideprice and read ProofingManager.tempURL, so that state carries
 * from one Open call to the next within a test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DetailTests : Game
    {
        static void Open(string tile)
        {
            Do("click " + Url(tile));
            // Either counter ends the wait, so the helper serves tiles with three images and tiles
            // with one.
            Until(() => Shown("BigMap/ImageStep") == "1/3" || Shown("BigMap/ImageStep") == "1/1");
        }

        static RawImage BigMapImg()
        {
            // Relies on BigMap's first child being the image that the step buttons change.
            return Find("BigMap").transform.GetChild(0).GetComponent<RawImage>();
        }

        [Fact]
        public void ATileOpensItsImagesFieldsAndFavouriteToggle()
        {
            // A sample opened just before leaves none of its images here.
            Do("click " + Url("yp201_640x480.png"));
            Open("yp203_400x300.png");
            // Open also returns on 1/1, so this narrows the wait to the three-image counter this
            // tile should reach.
            Until(() => Shown("BigMap/ImageStep") == "1/3");
            Run("wait 0.2");
            Assert.Equal("1/3", Shown("BigMap/ImageStep"));
            Assert.Equal(Url("yp203_400x300.png"), ProofingManager.tempURL);
            // Kept so that stepping forward and back again can be checked to return the same
            // texture instance.
            Texture first = BigMapImg().texture;
            Do("click Right");
            Assert.Equal("2/3", Shown("BigMap/ImageStep"));
            Assert.NotSame(first, BigMapImg().texture);
            // From 2/3, two more clicks stop at 3/3 rather than wrapping to 1/3. In the same way,
            // three Left clicks from 3/3 stop at 1/3, so stepping is clamped at both ends.
            Do("click Right", "click Right");
            Assert.Equal("3/3", Shown("BigMap/ImageStep"));
            Do("click Left", "click Left", "click Left");
            Assert.Equal("1/3", Shown("BigMap/ImageStep"));
            Assert.Same(first, BigMapImg().texture);
            // Each label's Data child holds its value. The pattern number is expected to be empty
            // for this sample.
            Assert.Equal(new[] { "皮革", "", "180", "鞋类,箱包", "真皮" }, new[] { "花纹类别", "花纹编号", "指导价", "建议应用领域", "注意事项" }.Select(x => Shown(x + "/Data")));

            Do("click BiaoCiBtn");
            Assert.NotNull(Find("BiaoCi"));
            Do("click BiaoCiBtn");
            Assert.Null(Find("BiaoCi"));
            Do("click MaximumBtn");
            // MaximumBtn toggles the image scale between 2.5 and 1.
            Assert.Equal(2.5f, BigMapImg().transform.localScale.x);
            Do("click MaximumBtn");
            Assert.Equal(1f, BigMapImg().transform.localScale.x);
            Do("click LookBigMapBtn");
            Until(() => Find("BigMapBg") != null);
            // The enlarged image is 0.3 of the PNG's own size, which its name gives.
            string[] size = Regex.Match(Get<RawImage>("BigRawImage").texture.name, @"(\d+)x(\d+)").Groups.Values.Skip(1).Select(x => x.Value).ToArray();
            Assert.Equal(new Vector2(int.Parse(size[0]) * 0.3f, int.Parse(size[1]) * 0.3f), Get<RectTransform>("BigRawImage").sizeDelta);
            Do("click BigMapBg/QuitBtn");
            Assert.Null(Find("BigMapBg"));

            // The sample opens already favourited. Clicking the button removes it, so it is
            // missing from the favourites grid under 57.
            Assert.Equal("收藏", Get<Image>("BigMap/CollectionBtn").sprite.name);
            Do("click BigMap/CollectionBtn");
            Assert.Equal("未收藏", Get<Image>("BigMap/CollectionBtn").sprite.name);
            Do("click BackBtn");
            Assert.Null(Find("BigMap"));
            Do("click 57/ClickBtn");
            Until(() => Names("YangPinView/Grid").Length == 4);
            Assert.DoesNotContain(Url("yp203_400x300.png"), Names("YangPinView/Grid"));

            Do("click 1/ClickBtn");
            Until(() => Names("花纹/Grid").Length == 4);
            Open("hw104_400x300.png");
            // Favouriting a pattern from category 1 makes it appear in the HuaWen favourites view.
            Do("click BigMap/CollectionBtn", "click 57/ClickBtn", "click HuaWenTab");
            Until(() => Find("HuaWenView/Grid/" + Url("hw104_400x300.png")) != null);
        }

        /// <summary>
        /// The guide price alone, the range alone, both joined by "/", or no price row at all.
        /// </summary>
        [Fact]
        public void ThePriceRowsFollowTheTwoFlags()
        {
            // Each tuple is the guide-price flag, the range flag, the one row label expected, and
            // its expected text.
            foreach (var (guide, range, shown, text) in new[] { (true, false, "指导价", "190"), (false, true, "价格区间", "180-240"), (true, true, "指导价/价格区间", "190/180-240"), (false, false, null, null) })
            {
                JsonData.Viewguideprice = guide;
                JsonData.Viewpricerange = range;
                Open("yp204_300x400.png");
                string[] prices = { "指导价", "价格区间", "指导价/价格区间" };
                // The expected row and the rows actually found are compared as lists. For the last
                // tuple both lists are empty.
                Assert.Equal(prices.Where(x => x == shown), prices.Where(x => Find(x) != null));
                if (shown != null)
                {
                    Assert.Equal(text, Shown(shown + "/Data"));
                }
            }
        }
    }
}
