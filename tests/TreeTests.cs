/*
 * Checks the menu tree: the items built at start, how clicks expand, collapse and highlight them,
 * which section each leaf opens, and that moving to another section clears the comparison.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TreeTests : Game
    {
        [Fact]
        public void StartBuildsTheTreeFromTheMenuAndOpensTheSampleBooks()
        {
            // Only the seven top items are active at the start, in this order; children such as
            // 12_13 appear only once their parent is clicked.
            Assert.Equal(new[] { "1", "12", "46", "56", "57", "58", "59" }, Names("Tree"));
            Assert.Equal("样品", Shown("12/Label"));
            Assert.Equal(4, Names("样品/YangPin/Grid").Length);
            Assert.Null(Find("花纹"));
            Assert.Null(Find("12_13"));
        }

        [Fact]
        public void AClickHighlightsItsLabelShowsItsSectionAndATopItemCollapsesTheRest()
        {
            Do("click 12/ClickBtn");
            Assert.Contains("12_28", Names("12"));
            Do("click 1/ClickBtn");
            Until(() => Names("花纹/Grid").Length == 4);
            // The selected label turns white, the other keeps 0089CB, and the other top item's
            // children are collapsed.
            Assert.Equal("FFFFFF", ColorOf("1/Label"));
            Assert.Equal("0089CB", ColorOf("12/Label"));
            Assert.Null(Find("12_28"));
            Assert.Null(Find("样品"));
            Do("click 1_2/ClickBtn");
            Assert.Contains("1_2_3", Names("1_2"));
            // A second click on the same item collapses its children.
            Do("click 1_2/ClickBtn");
            Assert.Null(Find("1_2_3"));
        }

        [Fact]
        public void AnItemsDataPicksTheCategoryItAsksFor()
        {
            Do("click 12/ClickBtn", "click 12_28/ClickBtn");
            Until(() => Shown("LinYu/Pages/PageCount") == "1/3");
            // Sibling leaf 12_28_30 has two books on a single page.
            Do("click 12_28_30/ClickBtn");
            Until(() => Shown("LinYu/Pages/PageCount") == "1/1");
            Until(() => Names("LinYu/Covers").Length == 2);
            Assert.Null(Find("样品/YangPin"));
            Do("click 12_13/ClickBtn");
            Until(() => Shown("样品/YangPin/Pages/PageCount") == "1/3");
            Assert.Null(Find("LinYu"));
        }

        [Fact]
        public void SwitchingBetweenPatternsAndSamplesClearsTheComparison()
        {
            Do("click 1/ClickBtn");
            Until(() => Names("花纹/Grid").Length == 4);
            // One pattern goes into the comparison; clicking 1_2 under the same top item keeps it,
            // while clicking 12 clears it and resets stepCount.
            Do("click " + Url("hw101_300x400.png") + "/ContrastBtn", "click 1_2/ClickBtn");
            Assert.Single(JsonData.contrastTexture);
            Do("click 12/ClickBtn");
            Assert.Empty(JsonData.contrastTexture);
            Assert.Equal(0, JsonData.stepCount);
        }
    }
}
