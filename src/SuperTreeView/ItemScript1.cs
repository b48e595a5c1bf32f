/*
 * Drives one row of a SuperTreeView tree: it shows the row's icon, label, selection mark and
 * expand button, and turns a click into a change of visible content panels plus a data request.
 * The row's Data string holds up to four underscore-separated integers; OnItemClicked parses them
 * into the one..four fields, picks a panel from subjects by the first number, and starts a NetWork
 * coroutine whose callback, one of the analysis methods, passes the reply to a page or card
 * singleton. A click broadcasts UIEvent.SetTextColor so every enabled row resets its label before
 * the clicked row turns white. UIEvent.ShowFirstData makes each enabled row open the category-12
 * page after a short delay, and company news entries go through CompanyInformation, which picks a
 * panel from lookups in JsonData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using ZenFulcrum.EmbeddedBrowser;

namespace SuperTreeView
{
    /// <summary>
    /// Unity adds a Browser to the same object, but the browser that CompanyInformation shows and
    /// loads is the separately assigned brows field.
    /// </summary>
    [RequireComponent(typeof(Browser))]
    public class ItemScript1 : MonoBehaviour
    {
        /// <summary>
        /// The underscore-separated id path that OnItemClicked parses, for example "12_28_5_9".
        /// </summary>
        public string Data {
            get { return mData; }
            set { mData = value; }
        }

        /// <summary>
        /// Starts empty; SetItemInfo replaces it, using an empty string when no data is passed.
        /// </summary>
        private string mData = "";

        public TreeView mTreeView;
        public Button   mExpandBtn;

        public Image  mIcon;
        public Image  mSelectImg;
        public Button mClickBtn;
        public Text   mLabelText;

        public Browser brows;

        public GameObject movie;
        public GameObject movies;
        public GameObject webs;
        public GameObject websExit;
        //印样
        public GameObject    yangPin;
        public GameObject    linYu;
        
        /// <summary>
        /// Indexed directly by OnItemClicked and SetState, so it needs at least seven entries
        /// because case 58 uses subjects[6]; OnInit also matches one entry by its object name.
        /// </summary>
        public List<GameObject> subjects = new List<GameObject>();
        
        /// <summary>
        /// Integer segments of the last clicked Data, kept between clicks; four is only read when
        /// the current Data had four parts.
        /// </summary>
        private int one;
        private int two;
        private int three;
        private int four;

        /// <summary>
        /// Wires both buttons once, when the component starts; Init does not touch these listeners.
        /// </summary>
        void Start() {
            mExpandBtn.onClick.AddListener(OnExpandBtnClicked);
            mClickBtn.onClick.AddListener(OnItemClicked);
        }

        /// <summary>
        /// Resets the row to a hidden expand button, the expanded rotation and no selection;
        /// SetItemInfo calls it before applying new content.
        /// </summary>
        public void Init() {
            SetExpandBtnVisible(false);
            SetExpandStatus(true);
            IsSelected = false;
        }

        void OnExpandBtnClicked() {
            TreeViewItem tvItem = this.GetComponent<TreeViewItem>();
            tvItem.DoExpandOrCollapse();
        }

        /// <summary>
        /// Calls Init first, so reusing a row for new content also clears its selection and expand
        /// state.
        /// </summary>
        public void SetItemInfo(string iconSpriteName, string labelTxt, string data = "") {
            Init();
            mIcon.sprite = ResManager.Instance.GetSpriteByName(iconSpriteName);
            mLabelText.text = labelTxt;
            this.mData = data;
        }

        private void OnItemClicked() {
            // Before anything else, a click stops any download, clears the colour card type and
            // resets the page step.
            DownLoadManager.TerminationDown();
            MonoSingleton<ColorCard>.GetInstance().colorType = colorType.nullType;
            string[] parts = Data.Split('_');
            MainWindow.stepImg = 0;
            TreeViewItem tvItem = this.GetComponent<TreeViewItem>();
            tvItem.RaiseCustomEvent(CustomEvent.ItemClicked, null);
            
            // Hides every content panel so that only the one chosen by the switch below stays
            // visible.
            foreach (var x in subjects) {
                x.SetActive(false);
            }
            // The broadcast runs before this row sets its own label to white; in the reverse
            // order, this row's SetTextColor handler would turn the label blue again.
            if (UIEvent.SetTextColor != null) {
                UIEvent.SetTextColor();
            }

            mLabelText.color = Color.white;
            // Example: "12_28_5_9" gives one=12, two=28, three=5, four=9; "46_47" gives one=46,
            // two=47, three=0. An empty Data splits into one empty part, which int.Parse rejects
            // with a FormatException, and five or more parts match no case, so the fields keep the
            // values from the previous click.
            switch (parts.Length) {
                case 1:
                    one   = int.Parse(parts[0]);
                    two   = 0;
                    three = 0;
                    // A top-level id collapses the whole tree before this row toggles at the end
                    // of the method.
                    mTreeView.CollapseAllItem(false);
                    break;
                case 2:
                    one   = int.Parse(parts[0]);
                    two   = int.Parse(parts[1]);
                    three = 0;
                    break;
                case 3:
                    one   = int.Parse(parts[0]);
                    two   = int.Parse(parts[1]);
                    three = int.Parse(parts[2]);
                    break;
                case 4:
                    one   = int.Parse(parts[0]);
                    two   = int.Parse(parts[1]);
                    three = int.Parse(parts[2]);
                    four  = int.Parse(parts[3]);
                    break;
            }

            // Each case shows one panel: 1 uses subjects[0], 12 uses [1], 46 uses [2], 59 uses
            // [3], 56 uses [4], 57 uses [5] and 58 uses [6]; any other first number leaves all
            // panels hidden.
            switch (one) {
                case 1:
                    JsonData.mathType = JsonData.MathType.HuaWen;
                    // The two flags alternate, so stepCount and contrastTexture are cleared only
                    // when switching from the YangPin branch to this one; clicking HuaWen twice in
                    // a row clears them once.
                    if (JsonData.isHuaWen) {
                        JsonData.stepCount = 0;
                        JsonData.contrastTexture.Clear();
                        JsonData.isHuaWen  = false;
                        JsonData.isYangPin = true;
                    }
                    subjects[0].SetActive(true);
                    MonoSingleton<NetWork>.GetInstance()
                                          .StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostMaterialModel(PostMaterialModelAnalysis, one, two, three, 0, "", 0));
                    break;
                case 12:
                    JsonData.mathType = JsonData.MathType.YangPin;
                    if (JsonData.isYangPin) {
                        JsonData.stepCount = 0;
                        JsonData.contrastTexture.Clear();
                        JsonData.isYangPin = false;
                        JsonData.isHuaWen  = true;
                    }
                    subjects[1].SetActive(true);
                    // For two == 28 the product request uses the last segment: "12_28_5_9" sends
                    // 9, while "12_28_5" sends 5.
                    if (two == 28) {
                        yangPin.SetActive(false);
                        linYu.SetActive(true);
                        if (parts.Length > 3) {
                            
                                MonoSingleton<NetWork>.GetInstance()
                                                      .StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostProductModel(PostMaterialModelAnalysisLinYu, four));
                        }
                        else {
                            MonoSingleton<NetWork>.GetInstance()
                                                  .StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostProductModel(PostMaterialModelAnalysisLinYu, three));
                        }
                    }
                    
                    else {
                        yangPin.SetActive(true);
                        linYu.SetActive(false);
                        MonoSingleton<NetWork>.GetInstance()
                                              .StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostMaterialModel(PostMaterialModelAnalysisYangPin, one, two, three, 0, "", 0));
                    }
                    break;
                // 色卡
                case 46:
                    subjects[2].SetActive(true);
                    if (two == 55) {
                        MonoSingleton<NetWork>.GetInstance().StartCoroutine(MonoSingleton<NetWork>.GetInstance().GetTrends(GetTrends));
                    }
                    else {
                        // 47 and 48 set the colour card type before the request; any other second
                        // number keeps nullType from the start of the click.
                        if (two == 47) {
                            MonoSingleton<ColorCard>.GetInstance().colorType = colorType.classic;
                        }

                        if (two == 48) {
                            MonoSingleton<ColorCard>.GetInstance().colorType = colorType.pop;
                        }
                        MonoSingleton<NetWork>.GetInstance().StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostColorCard(PostMaterialModelAnalysisColorCard, one, two, three));
                    }

                    break;
                // 企业资讯
                case 56:
                    subjects[4].SetActive(true);
                    CompanyInformation(two);
                    break;
                case 57:
                    subjects[5].SetActive(true);
                    MonoSingleton<Collection>.GetInstance().OnChange(0);
                    break;
                case 59:
                    subjects[3].SetActive(true);
                    BackBtn.pageState = PageState.nullState;
                    break;
                case 58:
                    subjects[6].SetActive(true);
                    break;
            }

            // Every click ends by toggling this row's expansion, even when the first number
            // matched no case.
            tvItem.DoExpandOrCollapse();
        }

        private void GetTrends(JsonData.GetTrendsData json) {
            MonoSingleton<ColorCard>.GetInstance().GetTrends(json);
        }

        /// <summary>
        /// Shows the browser object and hides the other four news panels first, then uses the kind
        /// stored for step to choose which one to reveal.
        /// </summary>
        private void CompanyInformation(int step) {
            brows.gameObject.SetActive(true);
            movie.SetActive(false);
            movies.SetActive(false);
            webs.SetActive(false);
            websExit.SetActive(false);
            // When step is unknown, every news panel stays hidden with only the browser object
            // active.
            if (JsonData.inforCompanyIDs.TryGetValue(step, out int kind)) {
                // Kind 3 plays a single item, kind 1 fills the text panel and kind 2 fills the
                // video list; any other kind leaves only the browser object shown.
                switch (kind) {
                    case 3:
                    {
                        // Stops at the first entry for this step whose ContentTtype is 1 (video)
                        // or 2 (web page); if none matches, the browser stays active with nothing
                        // new loaded.
                        foreach (var x in JsonData.informations) {
                            if (x.ContentTtype == 1 && x.CompanyInformationId == step) {
                                movie.SetActive(true);
                                if (JsonData.isChinese) {
                                    // The language flag picks LinkAddress or LinkAddress_English,
                                    // and either is appended to JsonData.IP to form the full URL.
                                    movie.transform.Find("Movie").transform.Find("Video Player").GetComponent<VideoPlayer>().url = JsonData.IP + x.LinkAddress;
                                    movie.transform.Find("Movie").transform.Find("Video Player").GetComponent<VideoPlayer>().Play();
                                }
                                else {
                                    movie.transform.Find("Movie").transform.Find("Video Player").GetComponent<VideoPlayer>().url = JsonData.IP + x.LinkAddress_English;
                                    movie.transform.Find("Movie").transform.Find("Video Player").GetComponent<VideoPlayer>().Play();
                                }

                                print(x.LinkAddress);
                                return;
                            }
                            else if (x.ContentTtype == 2 && x.CompanyInformationId == step) {
                                if (JsonData.isChinese) {
                                    brows.LoadURL(JsonData.IP + x.LinkAddress, true);
                                }
                                else {
                                    brows.LoadURL(JsonData.IP + x.LinkAddress_English, true);
                                }
                                brows.GetComponent<RawImage>().color = Color.white;

                                return;
                            }
                        }
                        break;
                    }
                    case 1:
                    {
                        brows.gameObject.SetActive(false);
                        webs.SetActive(true);
                        MonoSingleton<CompanyWebs>.GetInstance().UpdateImage();
                        if (JsonData.inforCompanys.TryGetValue(step, out List<JsonData.CompanyInformationTextModel> list)) {
                            foreach (var x in list) {
                                // The dictionary is keyed by IP plus image link and only the first
                                // model per key is kept, but DownImage still runs for every entry,
                                // duplicates included.
                                if (!JsonData.inforCompanysDir.ContainsKey(JsonData.IP + x.ImgLinkaddress)) {
                                    JsonData.inforCompanysDir.Add(JsonData.IP + x.ImgLinkaddress, x);
                                }

                                MonoSingleton<CompanyWebs>.GetInstance().DownImage(x.ImgLinkaddress);
                            }
                        }
                        break;
                    }
                    case 2:
                    {
                        brows.gameObject.SetActive(false);
                        movies.SetActive(true);
                        MonoSingleton<CompanyVideos>.GetInstance().UpdateImage();
                        if (JsonData.inforCompanyVideos.TryGetValue(step, out List<JsonData.CompanyInformationVideoModel> list)) {
                            foreach (var x in list) {
                                // The same keying rule as the text branch: one model per full
                                // image URL, with a download request for each entry.
                                if (!JsonData.inforCompanyVideosDir.ContainsKey(JsonData.IP + x.ImgLinkaddress)) {
                                    JsonData.inforCompanyVideosDir.Add(JsonData.IP + x.ImgLinkaddress, x);
                                }

                                MonoSingleton<CompanyVideos>.GetInstance().DownImage(x.ImgLinkaddress);
                            }
                        }
                        break;
                    }
                }
            }
        }

        #region 数据解析

        /// <summary>
        /// Stores the reply as the shared proofing data before the main window and the page turner
        /// refresh from it.
        /// </summary>
        private void PostMaterialModelAnalysis(JsonData.ThreeData jsonData) {
            JsonData.jsonDataProofing = jsonData;
            MainWindow.UpdateImage();
            MonoSingleton<TurnThePage>.GetInstance().FreshScrollImage(jsonData);
        }

        /// <summary>
        /// Same as PostMaterialModelAnalysis but refreshes only PageYangPin, without calling
        /// MainWindow.UpdateImage.
        /// </summary>
        private void PostMaterialModelAnalysisYangPin(JsonData.ThreeData jsonData) {
            JsonData.jsonDataProofing = jsonData;
            MonoSingleton<PageYangPin>.GetInstance().FreshScrollImage(jsonData);
        }

        /// <summary>
        /// Unlike the two handlers above, this one leaves JsonData.jsonDataProofing unchanged.
        /// </summary>
        private void PostMaterialModelAnalysisLinYu(JsonData.MaterialcategoryBookModelData jsonData) {
            MonoSingleton<PageLinYu>.GetInstance().FreshScrollImage(jsonData);
        }
        
        private void PostMaterialModelAnalysisColorCard(JsonData.ColorList jsonData) {
            MonoSingleton<ColorCard>.GetInstance().UpdateColorCard(jsonData);
        }
        #endregion
        
        
        /// <summary>
        /// 设置按钮可见性
        /// </summary>
        /// <param name="visible"></param>
        public void SetExpandBtnVisible(bool visible) {
            // Only the expand button's active state changes; Init calls this with false, so the
            // button stays hidden until something calls it with true.
            if (visible)
                mExpandBtn.gameObject.SetActive(true);
            else
                mExpandBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Selection is held only in whether the select image is active; no separate flag exists.
        /// </summary>
        public bool IsSelected {
            get { return mSelectImg.gameObject.activeSelf; }
            set { mSelectImg.gameObject.SetActive(value); }
        }
        /// <summary>
        /// 设置节点状态：展开
        /// </summary>
        public void SetExpandStatus(bool expand) {
            // -90 degrees on Z marks expanded and 0 marks collapsed, and Init starts every row
            // expanded.
            if (expand) {
                mExpandBtn.transform.localEulerAngles = new Vector3(0, 0, -90);
            } else {
                mExpandBtn.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        void SetTextColor() {
            // The blue used for every label that is not the clicked one.
            mLabelText.color = new Color(0, 0.537f, 0.796f, 1);
        }

        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable keeps one handler per enabled
        /// item. Disabled items get neither the label reset nor ShowFirstData.
        /// </summary>
        void OnEnable() {
            UIEvent.SetTextColor += SetTextColor;
            UIEvent.ShowFirstData += OnInit;
        }

        void OnDisable() {
            UIEvent.SetTextColor -= SetTextColor;
            UIEvent.ShowFirstData -= OnInit;
        }

        /// <summary>
        /// Activates every subject except the one with the literal name below, then leaves them for
        /// 0.1 seconds before SetState hides them again.
        /// </summary>
        void OnInit() {
            foreach (var x in subjects) {
                if (x.name == "打样间") {
                    x.SetActive(false);
                }
                else {
                    x.SetActive(true);
                }
            }
            // Invoke looks SetState up by its string name, so renaming that method stops this call
            // without a compile error.
            Invoke("SetState", 0.1f);
            
        }

        /// <summary>
        /// Behaves like a click on category 12 with two = 0 (the YangPin branch), but skips the
        /// flag toggle and the stepCount and contrastTexture reset that OnItemClicked performs.
        /// </summary>
        void SetState() {
            foreach (var x in subjects) {
                x.SetActive(false);
            }

            JsonData.mathType = JsonData.MathType.YangPin;
            subjects[1].SetActive(true);
            MonoSingleton<NetWork>.GetInstance()
                                  .StartCoroutine(MonoSingleton<NetWork>.GetInstance().PostMaterialModel(PostMaterialModelAnalysisYangPin, 12, 0, 0, 0, "", 0));
        }
    }
}
