/*
 * Covers the larger views: big-image zoom, the two-slot comparison, the proofing room, the item 59
 * panel, the quit window, small pointer effects and the download manager. Each test reaches its
 * view through the base class's commands and asserts on transforms, texts and the static JsonData
 * state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ViewTests : Game
    {
        static float Zoom()
        {
            // Only the x scale is read, and the tests treat it as the zoom.
            return Find("BigRawImage").transform.localScale.x;
        }

        /// <summary>
        /// Buttons step by 0.1 within 1..5 from the scale shown, the wheel clamps to 1..5 and sets
        /// the slider to s/5 (0 at the bottom), the slider maps 0..1 onto 1..5; with no slider the
        /// buttons still work.
        /// </summary>
        [Fact]
        public void ZoomClampsAndTheSliderFollows()
        {
            // Clicking a sample opens its big map, and LookBigMapBtn then opens the zoom view.
            Do("click " + Url("yp201_640x480.png"));
            Until(() => Shown("BigMap/ImageStep") == "1/1");
            Do("click LookBigMapBtn");
            Until(() => Find("BigMapBg") != null);
            Slider slider = Get<Slider>("Slider");
            // One Add step from 1 gives 1.1.
            Do("click Add");
            Assert.Equal(1.1f, Zoom(), 3);
            // BigAdd jumps to the maximum, so the slider reads 5/5 = 1, and a further Add stays at
            // 5.
            Do("click BigAdd");
            Assert.Equal(1f, slider.value);
            Do("click Add");
            Assert.Equal(5f, Zoom(), 3);
            // 5+1 clamps to 5; 5-0.5 = 4.5 and 4.5/5 = 0.9; 4.5-9 clamps to 1 with the slider at
            // 0.
            Do("wheel 1");
            Assert.Equal(5f, Zoom());
            Do("wheel -0.5");
            Assert.Equal(4.5f, Zoom(), 3);
            Assert.Equal(0.9f, slider.value, 3);
            Do("wheel -9");
            Assert.Equal(1f, Zoom());
            Assert.Equal(0f, slider.value);
            Run("wait 0.02");
            // Setting the slider to 0.5 maps to 1 + 0.5*4 = 3.
            slider.value = 0.5f;
            Assert.Equal(3f, Zoom());
            // Two Reduce steps from 3 give 2.8.
            Do("click Reduce", "click Reduce");
            Assert.Equal(2.8f, Zoom(), 3);
            Do("click Base");
            Assert.Equal(1f, Zoom());
            Assert.Equal(0f, slider.value);
            // With the slider removed, the click handlers are called straight through
            // UIEventListener with a null event.
            Get<UIScaleControl>("BigMapBg").slider = null;
            UIEventListener.Get(Find("BigAdd")).onClick(null);
            Assert.Equal(5f, Zoom());
            UIEventListener.Get(Find("Base")).onClick(null);
            Assert.Equal(1f, Zoom());
        }

        [Fact]
        public void TwoSamplesOpenTheCompareWindowAndCancelClearsThem()
        {
            // With only one sample chosen, EnterContrast fills slot 0 but does not open the
            // window.
            Do("click " + Url("yp203_400x300.png") + "/ContrastBtn", "click EnterContrast");
            Assert.Null(Find("ContrastWindow"));
            Assert.Equal("牛皮03", Shown("ContrastSlot0/SampleName"));
            // A third sample, yp202, must be refused, so the list still holds two.
            Do("click " + Url("yp201_640x480.png") + "/ContrastBtn", "click " + Url("yp202_200x200.png") + "/ContrastBtn");
            Assert.Equal("YP-201", Shown("ContrastSlot1/SampleNumber"));
            Assert.Equal(2, JsonData.contrastTexture.Count);
            Do("click EnterContrast");
            Until(() => Shown("ContrastWindow/Name1") != "");
            // The slots fill in the order the images arrive.
            string[] slots = { Shown("Name0") + " " + Shown("Number0") + " " + Get<RawImage>("Img0").texture.name, Shown("Name1") + " " + Shown("Number1") + " " + Get<RawImage>("Img1").texture.name };
            // Sorting makes the check independent of which image arrives first.
            Assert.Equal(new[] { "牛皮01 YP-201 yp201a_1024x768.png", "牛皮03 YP-203 yp203a_800x600.png" }, slots.OrderBy(x => x));
            Assert.Equal(new[] { "Img0", "Name0", "Number0", "Img1", "Name1", "Number1", "Pro" }, Names("ContrastWindow"));
            Do("hover Img0");
            Assert.Equal(1.2f, Find("Img0").transform.localScale.x);
            Do("leave Img0");
            Assert.Equal(1f, Find("Img0").transform.localScale.x);
            Do("click BackBtn");
            Assert.Null(Find("ContrastWindow"));
            // Cancel empties the list, resets stepCount and clears slot 0, so the next sample
            // chosen goes into slot 0.
            Do("click CancelContrast");
            Assert.Empty(JsonData.contrastTexture);
            Assert.Equal(0, JsonData.stepCount);
            Assert.Null(Get<RawImage>("ContrastSlot0").texture);
            Do("click " + Url("yp202_200x200.png") + "/ContrastBtn");
            Assert.Equal("YP-202", Shown("ContrastSlot0/SampleNumber"));
        }

        [Fact]
        public void TheProofingRoomDressesTheModelAndTurnsAndScalesIt()
        {
            Do("click 58/ClickBtn");
            // Item 58 lists nine thumbnails, and their container is sized at 120 per thumbnail:
            // 9*120 = 1080.
            Until(() => Names("Thumbs").Length == 9);
            Assert.Equal(9 * 120, Get<RectTransform>("Thumbs").sizeDelta.y);
            // Clicking a thumbnail dresses the model with that image.
            Do("click /Image/hw107_200x200.png");
            Assert.Equal("hw107_200x200.png", Get<Renderer>("Model").material.mainTexture.name);
            Do("drag ModelImg 1 0.5");
            Assert.Equal(new Vector3(-4, -20, 0), Find("Model").transform.localEulerAngles);
            // The same drag on Thumbs must not turn the model, while the wheel scales it from 1 to
            // 1.5.
            Do("drag Thumbs 1 0.5", "wheel 0.5");
            Assert.Equal(new Vector3(-4, -20, 0), Find("Model").transform.localEulerAngles);
            Assert.Equal(1.5f, Find("Model").transform.localScale.x);
            // Four steps of -0.5 from 1.5 clamp at 1.
            Do("wheel -0.5", "wheel -0.5", "wheel -0.5", "wheel -0.5");
            Assert.Equal(1f, Find("Model").transform.localScale.x);
            Do("click BackBtn");
            Assert.Null(Find("打样间"));
        }

        [Fact]
        public void Item59OpensItsPanelAndBackLeavesIt()
        {
            // After BackBtn, only the Text child under 关于我们 stays active.
            Do("click 59/ClickBtn", "click BackBtn");
            Assert.Equal(new[] { "Text" }, Names("关于我们"));
        }

        [Fact]
        public void QuitAsksFirst()
        {
            Do("click QuitBtn");
            Assert.NotNull(Find("QuitWin"));
            // Cancel closes the window without requesting quit, while Enter requests it.
            Do("click Cancel");
            Assert.Null(Find("QuitWin"));
            Assert.False(Application.quitRequested);
            Do("click QuitBtn", "click Enter");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void SmallViewsAnswerThePointer()
        {
            // Loading shows one frame at a time and changes it within half a second.
            Run("wait 0.5");
            Assert.Single(Names("Loading"));
            string frame = Names("Loading")[0];
            Run("wait 0.5");
            Assert.Single(Names("Loading"));
            Assert.NotEqual(frame, Names("Loading")[0]);

            Do("hover Item1");
            Assert.Equal("FFFFFF", ColorOf("Item1/Item Label"));
            Do("leave Item1");
            Assert.Equal("737173", ColorOf("Item1/Item Label"));

            // Hovering a top item shows no Tips; leaving it, or a short wait, hides a SelectImg
            // switched on by hand.
            Do("hover 12");
            Assert.Null(Find("Tips"));
            Find("12").transform.Find("SelectImg").gameObject.SetActive(true);
            Do("leave 12");
            Assert.Null(Find("12/SelectImg"));
            Find("12").transform.Find("SelectImg").gameObject.SetActive(true);
            Run("wait 0.1");
            Assert.Null(Find("12/SelectImg"));
        }

        [Fact]
        public void TerminationDownDropsRunningDownloads()
        {
            JsonData.MaterialModel mt = new JsonData.MaterialModel();
            // A download begun before TerminationDown, and one begun between the two calls, must
            // never reach the scene.
            MainWindow.DownImageYangPin(Url("late_10x10.png"), mt, 0);
            DownLoadManager.TerminationDown();
            DownLoadManager.Download(Url("o1_10x10.png"), null, null, null, null, null, true);
            DownLoadManager.TerminationDown();
            string arrived = null;
            // A download begun after termination still completes, and its texture is named by the
            // URL's file name.
            DownLoadManager.Download(Url("o2_20x10.png"), x => arrived = x.tx.name, null, null, null, null, true);
            Until(() => arrived != null);
            Run("wait 0.2");
            Assert.Null(Find(Url("late_10x10.png")));
            Assert.Equal("o2_20x10.png", arrived);
        }
    }
}
