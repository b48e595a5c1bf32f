/*
 * Builds the main window hierarchy in code by creating named GameObjects, adding game components
 * to them and assigning each component's public fields to the objects it needs. Build makes an
 * EventSystem, then the root, and fills the root directly and through helpers for the colour card,
 * news, collection and image-manager sections. Go and Add create each node under a parent with an
 * active flag. Pager and Tiles give every pager and tile grid the same child layout, and ShowPage
 * sets both the slots per grid and each pager's showPage. Inactive children serve as templates or
 * hidden panels.
 */
using System;
using System.Collections.Generic;
using SuperTreeView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using ZenFulcrum.EmbeddedBrowser;

namespace Example
{
    /// <summary>
    /// Builds "MainWindow(Clone)" as its prefab would be: every component of the game placed, every
    /// field wired, templates inactive, the seven subjects in ItemScript1's order. The root stays
    /// inactive while it is built, so Awake and OnEnable run on a finished hierarchy.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Shared by Tiles, which creates this many slots per grid, and Pager, which assigns it to
        /// showPage, so a pager's page size matches its grid.
        /// </summary>
        public const int ShowPage = 4;

        public static GameObject Build()
        {
            // Created first as its own root, separate from the window, for the pointer events
            // Commands sends.
            new GameObject("EventSystem").AddComponent<EventSystem>();
            GameObject root = new GameObject("MainWindow(Clone)");
            // New GameObjects start active, so this must come before the first AddComponent on the
            // root.
            root.SetActive(false);
            MainWindow mainWindow = root.AddComponent<MainWindow>();
            Canvas canvas = root.AddComponent<Canvas>();
            root.AddComponent<GraphicRaycaster>();
            Transform r = root.transform;
            // Bg, BgFull and Header are handed to each MovieControl, and BgFull also holds the
            // full-screen button sets; BgFull starts inactive.
            GameObject bg = Go(r, "Bg"), bgFull = Go(r, "BgFull", false), header = Go(r, "Header");

            // 树
            TreeView tree = Add<TreeView>(r, "Tree");
            // Tips starts hidden with a Name text child; TipsEnglish on the item template holds a
            // reference to it.
            GameObject tips = Go(r, "Tips", false);
            Add<Text>(tips.transform, "Name");
            // The inactive Item is assigned as the tree's itemPrefab; every component and field
            // below is set on this one template object.
            GameObject template = Go(tree.transform, "Item", false);
            template.AddComponent<TreeViewItem>();
            ItemScript1 item = template.AddComponent<ItemScript1>();
            tree.itemPrefab = template;
            mainWindow.treeView = tree;
            item.mTreeView = tree;
            item.mExpandBtn = Add<Button>(template.transform, "ExpandBtn");
            item.mIcon = Add<Image>(template.transform, "Icon");
            item.mSelectImg = Add<Image>(template.transform, "SelectImg");
            item.mClickBtn = Add<Button>(template.transform, "ClickBtn");
            item.mLabelText = Add<Text>(template.transform, "Label");
            item.mLabelText.color = new Color(0, 0.537f, 0.796f, 1);
            TipsEnglish tipsEnglish = template.AddComponent<TipsEnglish>();
            tipsEnglish.tips = tips;
            tipsEnglish.canvas = canvas;
            tipsEnglish.name = item.mLabelText;
            // InSelect gets the selection highlight image's object.
            template.AddComponent<InSelect>().select = item.mSelectImg.gameObject;

            // 花纹, 样品, 色卡, 59, 企业资讯, 收藏, 打样间
            Transform huaWen = Go(r, "花纹", false).transform;
            Transform yangPinSubject = Go(r, "样品", false).transform;
            Transform seKa = Go(r, "色卡", false).transform;
            Transform about = Go(r, "关于我们", false).transform;
            Transform news = Go(r, "企业资讯", false).transform;
            Transform collect = Go(r, "收藏", false).transform;
            Transform proofing = Go(r, "打样间", false).transform;
            // List position is the subject index ItemScript1 uses, so inserting or moving a panel
            // here shifts every later one.
            item.subjects = new List<GameObject> { huaWen.gameObject, yangPinSubject.gameObject, seKa.gameObject, about.gameObject, news.gameObject, collect.gameObject, proofing.gameObject };
            // 关于我们 gets only a Text child whose text is its own name.
            Add<Text>(about, "Text").text = "关于我们";

            // The 花纹 pager and its Grid sit directly under 花纹; the grid's tiles go to
            // MainWindow.imgs rather than to the pager.
            Pager(huaWen.gameObject.AddComponent<PageHuaWen>(), huaWen);
            mainWindow.imgs = Tiles(huaWen, "Grid");

            // 样品 holds two views, YangPin and LinYu, each with its own pager and control; both are
            // also handed to the item.
            GameObject yangPin = Go(yangPinSubject, "YangPin");
            Pager(yangPin.AddComponent<PageYangPin>(), yangPin.transform);
            yangPin.AddComponent<YangPinControl>().imgs = Tiles(yangPin.transform, "Grid");
            GameObject linYu = Go(yangPinSubject, "LinYu");
            Pager(linYu.AddComponent<PageLinYu>(), linYu.transform);
            // LinYu covers skip the ContrastBtn child and each get a Name text instead; like all
            // tiles they start inactive.
            List<RawImage> covers = Tiles(linYu.transform, "Covers", false);
            covers.ForEach(x => Add<Text>(x.transform, "Name"));
            linYu.AddComponent<LinYuControl>().imgs = covers;
            item.yangPin = yangPin;
            item.linYu = linYu;

            // The remaining subjects are built by helpers; BuildNews also needs the tree and
            // background objects for its players.
            BuildColorCard(seKa);
            BuildNews(news, item, tree.gameObject, bg, bgFull, header);
            BuildCollection(collect);

            // 打样间
            ProofingManager proofingManager = proofing.gameObject.AddComponent<ProofingManager>();
            // Thumb is an inactive 100×100 template, and Thumbs is the parent given to the
            // manager.
            proofingManager.prefabImg = Add<RawImage>(proofing, "Thumb", false).gameObject;
            Size(proofingManager.prefabImg, 100, 100);
            proofingManager.parentT = Go(proofing, "Thumbs");
            Add<RawImage>(proofing, "ModelImg");
            Add<MeshRenderer>(Go(proofing, "ModuleManager").transform, "Model").gameObject.AddComponent<Move>();

            // 打图
            GameObject bigMap = Go(r, "BigMap", false);
            // The same panel is given below to BackBtn as daTu.
            mainWindow.bigMapWindow = bigMap;
            BuildImageManager(bigMap);

            // 对比
            GameObject bar = Go(r, "ContrastBar");
            Contrast contrast = Add<Contrast>(bar.transform, "EnterContrast");
            mainWindow.contrast = contrast;
            contrast.cancelContrast = Go(bar.transform, "CancelContrast");
            // Two compare slots, ContrastSlot0 and ContrastSlot1, each with number and name texts,
            // added to contrastImgs in that order.
            for (int i = 0; i < 2; i++)
            {
                RawImage slot = Add<RawImage>(bar.transform, "ContrastSlot" + i);
                Add<Text>(slot.transform, "SampleNumber");
                Add<Text>(slot.transform, "SampleName");
                contrast.contrastImgs.Add(slot);
            }
            GameObject window = Go(r, "ContrastWindow", false);
            contrast.conWindos = window;
            EnterContrastWindow enter = window.AddComponent<EnterContrastWindow>();
            // Image i, Name i and Number i are added together, so index i in contrastImgs, names
            // and numbers always refers to the same side.
            for (int i = 0; i < 2; i++)
            {
                RawImage img = Add<RawImage>(window.transform, "Img" + i);
                img.gameObject.AddComponent<ContrastEffect>();
                enter.contrastImgs.Add(img);
                enter.names.Add(Add<Text>(window.transform, "Name" + i));
                enter.numbers.Add(Add<Text>(window.transform, "Number" + i));
            }
            enter.pro.Add(Go(window.transform, "Pro"));
            enter.flo.Add(Go(window.transform, "Flo"));

            // BackBtn gets the three views its pageState switch can close: BigMap, ContrastWindow
            // and 打样间.
            BackBtn back = Add<BackBtn>(r, "BackBtn");
            back.daTu = bigMap;
            back.duiBi = window;
            back.daYangJian = proofing.gameObject;

            // 搜索
            SearchCard search = Add<SearchCard>(header.transform, "Search");
            search.input = Add<InputField>(search.transform, "SearchInput");
            search.searchBtn = Go(search.transform, "SearchBtn");
            search.imgs = Tiles(search.transform, "Grid");
            Pager(Add<PageHuaWenSearch>(search.transform, "HuaWenSearch"), search.transform, "HuaWenPages");
            Pager(Add<PageYangPinSearch>(search.transform, "YangPinSearch"), search.transform, "YangPinPages");

            QuitSystem quit = Add<QuitSystem>(header.transform, "QuitBtn");
            // QuitWin is a hidden child of the root, not of the button, and QuitSystem is wired to
            // its Cancel and Enter children.
            quit.quitWin = Go(r, "QuitWin", false);
            quit.cancelBtn = Go(quit.quitWin.transform, "Cancel");
            quit.enterBtn = Go(quit.quitWin.transform, "Enter");

            LoadingAnimation loading = Add<LoadingAnimation>(r, "Loading");
            // Three inactive frames, Loading0 to Loading2.
            for (int i = 0; i < 3; i++)
            {
                loading.loadings.Add(Go(loading.transform, "Loading" + i, false));
            }
            GameObject dropdown = Go(header.transform, "Dropdown");
            for (int i = 0; i < 2; i++)
            {
                // Item0 is labelled 中文 and Item1 English, each through a child named "Item Label".
                Add<Text>(Add<DropDownItem>(dropdown.transform, "Item" + i).transform, "Item Label").text = i == 0 ? "中文" : "English";
            }

            root.SetActive(true);
            return root;
        }

        static void BuildColorCard(Transform seKa)
        {
            // Colors and Trends are both active under 色卡: the first holds the card grid and its
            // detail panel, the second the trend list and browser.
            ColorCard colorCard = seKa.gameObject.AddComponent<ColorCard>();
            GameObject colors = Go(seKa, "Colors");
            colorCard.colorObj = colors;
            Pager(colors.AddComponent<PageColorCard>(), colors.transform);
            GameObject content = Go(colors.transform, "ColorContent");
            colorCard.contentColor = content;
            colorCard.contentGroup = content.AddComponent<GridLayoutGroup>();
            GameObject detail = Go(colors.transform, "ColorDetail");
            Text bianHao = Add<Text>(detail.transform, "BianHao"), value = Add<Text>(detail.transform, "ColorValue"), title = Add<Text>(detail.transform, "ColorTitle");
            RawImage detailImg = Add<RawImage>(detail.transform, "ColorCardImg");

            // The card template is inactive; its RawImage child is named "1" and holds Num and
            // Name texts.
            GameObject card = Go(colors.transform, "ColorCardPrefab", false);
            colorCard.prefabColor = card;
            ColorCardBtn btn = card.AddComponent<ColorCardBtn>();
            btn.myTx = Add<RawImage>(card.transform, "1");
            Add<Text>(btn.myTx.transform, "Num");
            Add<Text>(btn.myTx.transform, "Name");
            btn.collectionBtn = Add<Image>(card.transform, "CollectionBtn").gameObject;
            // Blank gives 1×1 placeholder sprites named for the two favourite states.
            btn.collectionCon1 = Blank("未收藏");
            btn.collectionCon2 = Blank("收藏");
            btn.selectObj = Go(card.transform, "Select", false);
            btn.colorValue = Add<Text>(card.transform, "Value");
            // The detail texts and image exist once and are referenced from the template, so all
            // cards point at the same detail panel.
            btn.bianHao = bianHao;
            btn.colorData = value;
            btn.colorTitle = title;
            btn.colorCardImg = detailImg;

            GameObject trends = Go(seKa, "Trends");
            colorCard.popObj = trends;
            colorCard.scroll = Go(trends.transform, "Scroll");
            // Scroll is sized 600×700 before Content is placed under it.
            Size(colorCard.scroll, 600, 700);
            colorCard.content = Go(colorCard.scroll.transform, "Content");
            GameObject row = Go(trends.transform, "TrendPrefab", false);
            Add<Text>(row.transform, "Title");
            Add<Text>(row.transform, "Name");
            Add<Text>(row.transform, "Data");
            colorCard.prefab = row;
            // The trend browser starts inactive, and HideBrows is a separate active object beside
            // it.
            colorCard.brows = Add<Browser>(trends.transform, "TrendBrowser", false);
            colorCard.HideBrows = Go(trends.transform, "HideBrows");
        }

        static void BuildNews(Transform news, ItemScript1 item, GameObject tree, GameObject bg, GameObject bgFull, GameObject header)
        {
            // The news subject gets a browser with a RawImage, an inline player, a video list and
            // a web list; each list has an inactive tile template.
            news.gameObject.AddComponent<CompanyInformation>();
            item.brows = Add<Browser>(news, "Browser");
            item.brows.gameObject.AddComponent<RawImage>();
            item.movie = Go(news, "Video", false);
            // The inline player gets no exit button; the list's Movies window does.
            Movie(item.movie.transform, tree, bg, bgFull, header, false);

            item.movies = Go(news, "VideoList", false);
            CompanyVideos videos = item.movies.AddComponent<CompanyVideos>();
            videos.parentUi = Go(item.movies.transform, "Content");
            GameObject videoWin = Go(item.movies.transform, "Movies", false);
            Movie(videoWin.transform, tree, bg, bgFull, header, true);
            GameObject videoTile = Go(item.movies.transform, "VideoPrefab", false);
            videoTile.AddComponent<RawImage>();
            Add<Text>(videoTile.transform, "Name");
            // Each video tile opens the Movies window; the web tile below is wired to the shared
            // browser, list and exit button.
            videoTile.AddComponent<VideoBtn>().videoWin = videoWin;
            videos.uiPrefab = videoTile;

            item.webs = Go(news, "WebList", false);
            item.websExit = Go(news, "WebExit", false);
            CompanyWebs webs = item.webs.AddComponent<CompanyWebs>();
            webs.parentUi = Go(item.webs.transform, "Content");
            GameObject webTile = Go(item.webs.transform, "WebPrefab", false);
            Add<RawImage>(webTile.transform, "Img");
            Add<Text>(webTile.transform, "Name");
            WebBtn webBtn = webTile.AddComponent<WebBtn>();
            webBtn.exitBtn = item.websExit;
            webBtn.brows = item.brows;
            webBtn.web = item.webs;
            webs.uiPrefab = webTile;
        }

        /// <summary>
        /// A player: "Movie/Video Player", and its MovieControl on "Control" with both button sets.
        /// </summary>
        static void Movie(Transform parent, GameObject tree, GameObject bg, GameObject bgFull, GameObject header, bool exit)
        {
            // Movie holds the VideoPlayer, and its sibling Control holds the MovieControl.
            GameObject movie = Go(parent, "Movie");
            Size(movie, 960, 540);
            MovieControl control = Add<MovieControl>(parent, "Control");
            control.movie = Add<VideoPlayer>(movie.transform, "Video Player");
            control.treeObj = tree;
            control.bg = bg;
            control.bgFull = bgFull;
            control.hides.Add(header);
            // Each player gets its own 1920×1080 render texture with no depth buffer.
            control.renderTx = new RenderTexture(1920, 1080, 0);
            control.playBtn = Go(control.transform, "PlayBtn");
            control.stopBtn = Go(control.transform, "StopBtn");
            control.pauseBtn = Go(control.transform, "PauseBtn");
            // The full-screen set is named after the parent, Video or Movies, so the two players'
            // sets under BgFull stay separate.
            Transform full = Go(bgFull.transform, parent.name).transform;
            control.playBtnFull = Go(full, "PlayBtnFull");
            control.stopBtnFull = Go(full, "StopBtnFull");
            control.pauseBtnFull = Go(full, "PauseBtnFull");
            // With exit false, exitBtn stays null.
            control.exitBtn = exit ? Go(control.transform, "ExitBtn") : null;
        }

        static void BuildCollection(Transform collect)
        {
            Collection collection = collect.gameObject.AddComponent<Collection>();
            // Tabs and views are added in YangPin, HuaWen, Color order, so indices 0, 1 and 2
            // match the cases of Collection.OnChange.
            string[] names = { "YangPin", "HuaWen", "Color" };
            foreach (string name in names)
            {
                collection.tabs.Add(Go(collect, name + "Tab"));
                collection.views.Add(Go(collect, name + "View"));
            }
            Transform yangPin = collection.views[0].transform, huaWen = collection.views[1].transform, color = collection.views[2].transform;
            Pager(yangPin.gameObject.AddComponent<PageYangPinCollect>(), yangPin);
            collection.yangPinImgs = Tiles(yangPin, "Grid");
            Pager(huaWen.gameObject.AddComponent<PageHuaWenCollect>(), huaWen);
            collection.huaWenImgs = Tiles(huaWen, "Grid");
            Pager(color.gameObject.AddComponent<PageColorCardCollect>(), color);
            collection.colorCardParent = Go(color, "Content");
            // An inactive RawImage with Num and Name texts, the children AddColorCardImageHuaWen
            // looks up.
            collection.colorCardPrefab = Add<RawImage>(color, "ColorCardPrefab", false).gameObject;
            Add<Text>(collection.colorCardPrefab.transform, "Num");
            Add<Text>(collection.colorCardPrefab.transform, "Name");
        }

        static void BuildImageManager(GameObject bigMap)
        {
            Transform t = bigMap.transform;
            ImageManager image = bigMap.AddComponent<ImageManager>();
            image.bigMap = Add<RawImage>(t, "BigMapImg");
            image.imageStep = Add<Text>(t, "ImageStep");
            image.left = Go(t, "Left");
            image.right = Go(t, "Right");
            image.lookBigMapBtn = Go(t, "LookBigMapBtn");
            image.maximumBtn = Go(t, "MaximumBtn");
            image.biaoCi = Go(t, "BiaoCi", false);
            image.biaoCiBtn = Add<Image>(t, "BiaoCiBtn").gameObject;
            image.bcSpri1 = Blank("显示标注");
            image.bsSpr2 = Blank("隐藏标注");
            image.collectionBtn = Add<Image>(t, "CollectionBtn").gameObject;
            image.collectionCon1 = Blank("未收藏");
            image.collectionCon2 = Blank("收藏");
            GameObject fields = Go(t, "Fields");
            // Each label gets its own Row under Fields, so Fields ends up with seven Row children
            // and Datas keeps their order. 指导价/价格区间 contains a slash, which Find handles by trying
            // the joined name first.
            foreach (string name in new[] { "花纹类别", "花纹编号", "指导价", "价格区间", "指导价/价格区间", "建议应用领域", "注意事项" })
            {
                GameObject field = Go(Go(fields.transform, "Row").transform, name);
                Add<Text>(field.transform, "Data");
                image.Datas.Add(field);
            }

            image.bigMapBg = Go(t, "BigMapBg", false);
            Transform bgT = image.bigMapBg.transform;
            image.BigRawImage = Add<RawImage>(bgT, "BigRawImage");
            image.quitBtn = Go(bgT, "QuitBtn");
            // UIScaleControl and MaximumMouse share the one Slider object.
            UIScaleControl scale = image.bigMapBg.AddComponent<UIScaleControl>();
            scale.add1 = Go(bgT, "Add");
            scale.reduce1 = Go(bgT, "Reduce");
            scale.bigAdd1 = Go(bgT, "BigAdd");
            scale.base1 = Go(bgT, "Base");
            scale.bigImage = image.BigRawImage.gameObject;
            scale.slider = Add<Slider>(bgT, "Slider").gameObject;
            image.BigRawImage.gameObject.AddComponent<MaximumMouse>().slider = scale.slider;
        }

        /// <summary>
        /// A pager's buttons, label and field under its own "Pages" object.
        /// </summary>
        static void Pager(dynamic pager, Transform parent, string name = "Pages")
        {
            // Fields are set through dynamic binding, so any page class with these public fields
            // works; a class lacking one throws at run time.
            GameObject pages = Go(parent, name);
            pager.pages = pages;
            pager.upBtn = Go(pages.transform, "UpBtn");
            pager.downBtn = Go(pages.transform, "DownBtn");
            pager.goBtn = Go(pages.transform, "GoBtn");
            pager.pageCount = Add<Text>(pages.transform, "PageCount");
            pager.inputPage = Add<InputField>(pages.transform, "InputPage");
            pager.showPage = ShowPage;
        }

        /// <summary>
        /// ShowPage empty slots, each with its compare button.
        /// </summary>
        static List<RawImage> Tiles(Transform parent, string name, bool contrastBtn = true)
        {
            GameObject grid = Go(parent, name);
            List<RawImage> tiles = new List<RawImage>();
            // With ShowPage at 4 this makes Tile0 to Tile3, all inactive.
            for (int i = 0; i < ShowPage; i++)
            {
                RawImage tile = Add<RawImage>(grid.transform, "Tile" + i, false);
                if (contrastBtn)
                {
                    Go(tile.transform, "ContrastBtn");
                }
                tiles.Add(tile);
            }
            return tiles;
        }

        static Sprite Blank(string name)
        {
            // A 1×1 texture with the pivot at the lower left; only the name tells these sprites
            // apart, and Show prints it as sprite=NAME.
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        static void Size(GameObject go, float width, float height)
        {
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        static GameObject Go(Transform parent, string name, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            // Passing false makes a template or hidden panel, which still counts among its
            // parent's children.
            go.SetActive(active);
            return go;
        }

        static T Add<T>(Transform parent, string name, bool active = true) where T : Component
        {
            return Go(parent, name, active).AddComponent<T>();
        }
    }
}
