/*
 * Runs an on-screen keyboard whose letter, number/symbol and extra-symbol keys all route their
 * clicks to SelectKeyBtn. Awake finds the scene parts and parses the key tables. Init then
 * instantiates letter keys row by row and relabels number and symbol keys that already exist in
 * the scene, and SwitchKeyboardNormalUp later relabels the same letter keys in place. Letters
 * build a composition in the self input field, and enter, space or a candidate click commit text
 * into the register text through SetRegisterText, which keeps a cursor mark at its end. Candidates
 * for the composition, or for association after a commit, fill either a single row or a multi-row
 * panel built from one shared, reused button pool, and _currentGetWordsList holds the list both
 * views draw from.
 */
using UnityEngine;
using System.Collections.Generic;
using DorvaRo;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using CurvedUI;
using JsonFx.Json;

namespace Horizon
{
	/// <summary>
	/// On-screen keypad driving two input fields. m_SelfInputField holds the pinyin or English
	/// composition being typed, and m_RegisterInputText holds the committed text, with commonColor
	/// appended as a grey cursor mark. Candidate words come from AlveRa.SogouInput on
	/// mobile and from the fixed charList elsewhere.
	/// </summary>
	public class BFKeypad3D : MonoBehaviour
	{
		/// <summary>
		/// SetRegisterText matches this exact string with EndsWith and strips it with Replace, and
		/// SelectKeyBtn strips it before doing length math, so it must stay one fixed string.
		/// </summary>
		public const string commonColor = "<color=#727272FF>|</color>";

        //不是第四行的common键
        public BFButton m_NormalKey;
        //如果是第四行，并且，键值是切换语言、符号启用的BFButton
        public BFButton m_SpecialKey;
        //如果是第四行，并且，键值是空格
        public BFButton m_SpaceKey;
        //如果是第四行，并且，键值是删除
        public BFButton m_DeleteKey;
        //如果是第三行的小写，并且，键值是大小写，显示的折叠
        public BFButton m_FolderKey;
        //如果是第三行的切换大写 ，并且，键值是大小写，显示的UP
        public BFButton m_UpKey;
        //如果是第五行的，并且是正确的区分键值类型，显示的enter
        public BFButton m_EnterKey;


        /// <summary>
        /// Parent of the single-row candidate buttons placed by SetInputRecommandList.
        /// </summary>
        private GameObject _RecommandRoot;
        /// <summary>
        /// Multi-row candidate panel, shown by SetInputMutilRecommandList and hidden by its close
        /// button or by a candidate pick.
        /// </summary>
        private GameObject _RecommandMore;
        private GameObject _RecommandMoreList;//更多的滚动列表

        /// <summary>
        /// Shown only when SetInputRecommandList runs out of row width, and clicking it opens the
        /// multi-row panel.
        /// </summary>
        private GameObject _MoreCharBtn;//跟多提示列表按钮
        private GameObject _CloseMoreCharBtn;//上下翻页列表按钮

        /// <summary>
        /// These ask AlveRa.SogouInput for the next or previous page and redraw the multi-row panel
        /// only when that page is not empty.
        /// </summary>
        private BFButton _PageDownCharBtn;//文字提示上下翻页
        private BFButton _PageUpCharBtn;

        /// <summary>
        /// Init labels the children of _SymbolMoreRoot from m_moreSymbolStrs, and _SymbolMore is
        /// the panel toggled by the "#+=..." key and its close button.
        /// </summary>
        private GameObject _SymbolMoreRoot;
        private GameObject _SymbolMore;
        private BFButton _CloseMoreSymbolBtn;

        /// <summary>
        /// Cleared on every key press in SelectKeyBtn.
        /// </summary>
        private Text _InputPlaceholder;
        private Text _InputText;
       
        /// <summary>
        /// ResetInputFieldBg resizes this to the composition text width plus 16 after each
        /// composition change.
        /// </summary>
        private RectTransform _SelfInputTextBg;

        /// <summary>
        /// Letter grid with children named Line1, Line2 and so on, each carrying a KeypadLineCount
        /// that tells Init how many keys go in that row.
        /// </summary>
        private Transform m_CommonKeyGrid;
        /// <summary>
        /// Its existing children are cached in order into m_NumSymbolkeyCacheList and then
        /// relabelled rather than created.
        /// </summary>
        private Transform m_SymbolNumKeyGrid;

        //REGISTER 显示的内容
        public InputField3D m_RegisterInputField;
        /// <summary>
        /// Committed text, read and written mainly through SetRegisterText, while the field above
        /// receives the same key events as the composition field.
        /// </summary>
        public Text m_RegisterInputText;


		/// <summary>
		/// CreateOneKey sets this when it makes the "enter" key, and CheckEnterKey switches its
		/// look, so Init must create it before CheckEnterKey runs.
		/// </summary>
		private BFButton _enterKeyBtn;
		/// <summary>
		/// Template cloned for every candidate button, and Awake hides the template itself.
		/// </summary>
		public BFButton _RecommandTextBtn;
        /// <summary>
        /// Copied into a new _currentGetWordsList each time candidates are refreshed off mobile, so
        /// changes to that list leave this array untouched.
        /// </summary>
        string[] charList = new string[] { "说", "就的撒莲富", "就的撒莲富", "说","说","说", "荣", "然", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "弱", "发放的", "发放的",
            "弱", "弱", "弱", "弱", "弱", "弱", "发放的","就的撒莲富","大厦附近的酸辣粉大三","附近","的开始啦","1就的撒莲富","2就的撒莲富","就的撒莲富"};



        /// <summary>
        /// One pool of candidate buttons shared by both candidate views. Buttons are reparented on
        /// each redraw, the pool only grows, and buttons beyond those in use are hidden.
        /// </summary>
        public List<BFButton> _ButtonList = new List<BFButton>();


        /// <summary>
        /// True shows digits on the number/symbol grid and false shows punctuation; the numbtn and
        /// symblebtn keys flip it.
        /// </summary>
        private bool m_isRightNum = true;

        /// <summary>
        /// Letter keys in creation order, so index i matches entry i of m_lowKeys and m_highKeys.
        /// </summary>
        private List<GameObject> m_CommonKeyCacheList = new List<GameObject>();
        private List<GameObject> m_NumSymbolkeyCacheList = new List<GameObject>();
        private InputField3D m_SelfInputField;

		public bool isEditorState = false;

		/// <summary>
		/// The low and high tables must keep the same length and put each special key in the same
		/// position, because SwitchKeyboardNormalUp relabels keys by index.
		/// </summary>
		private string[] m_lowKeys;
		private string[] m_highKeys;
        private string[] m_numKeyStrs;
        private string[] m_symbolKeyStrs;

        /// <summary>
        /// Applied to the children of _SymbolMoreRoot in child order, one entry per child.
        /// </summary>
        private string[] m_moreSymbolStrs;

        private bool m_isUp = false;
		private bool m_isEnglish = false;
        /// <summary>
        /// Always points at either m_lowKeys or m_highKeys.
        /// </summary>
        private string[] m_KeysNow;


        public System.Action<string> _enterKeyCallback;

        public bool IsKeyPadShow
        {
            get
            {
                return _isKeyPadShow;
            }
        }

        public InputField3D WInputField3D
        {
            get
            {
                return m_RegisterInputField;
            }
        }


        /// <summary>
        /// Last candidate list fetched: space commits its first entry, and the More and close
        /// buttons redraw from it.
        /// </summary>
        private List<string> _currentGetWordsList;
        bool _isKeyPadShow = false;
		/// <summary>
		/// Lets the setup in Awake run once, even though Init calls Awake and Awake calls Init.
		/// </summary>
		bool m_Awake = false;
		public void Awake()
		{
			// Awake sets the flag before it calls Init, so Init's own Awake call returns here
			// instead of recursing.
			if (m_Awake)
				return;
			
			m_Awake = true;
			
			// GameObject.Find searches the whole scene by name, not only under this keypad.
			m_CommonKeyGrid = GameObject.Find ("CommonKeyGrid").transform;
			m_SymbolNumKeyGrid = GameObject.Find ("SymbolNumKeyGrid").transform;

			_RecommandTextBtn = Util.GetObjectExactMatch (this.gameObject,"RecommandTextBtn").GetComponent<BFButton> ();
			_RecommandTextBtn.gameObject.SetActive (false);

			_RecommandRoot = Util.GetObjectExactMatch (this.gameObject, "RecommandRoot");


			_RecommandMore = Util.GetObjectExactMatch (this.gameObject,"RecommandMore");
			_RecommandMoreList = Util.GetObjectExactMatch (this.gameObject, "RecommandMoreList");

			_MoreCharBtn = Util.GetObjectExactMatch (this.gameObject, "MoreCharBtn");
			_PageDownCharBtn = Util.GetObjectExactMatch (this.gameObject, "PageDownCharBtn").GetComponent<BFButton>();
			_PageUpCharBtn = Util.GetObjectExactMatch (this.gameObject, "PageUpCharBtn").GetComponent<BFButton>();


			_SymbolMore = Util.GetObjectExactMatch (this.gameObject, "SymbolMore");
			_SymbolMore.SetActive (false);
            _SymbolMoreRoot = Util.GetObjectExactMatch(this.gameObject, "SymbolMoreRoot");
			_InputPlaceholder = Util.GetObjectExactMatch (this.gameObject, "InputPlaceholder").GetComponent<Text>();

			// The page buttons stay hidden until the More button opens the multi-row panel.
			_PageDownCharBtn.gameObject.SetActive (false);
			_PageUpCharBtn.gameObject.SetActive (false);

			_PageDownCharBtn.onClick = () => {
				List<string> pageWordsList = AlveRa.SogouInput.PageDown();
				_currentGetWordsList = pageWordsList;
				if(pageWordsList.Count > 0)
					SetInputMutilRecommandList(pageWordsList);
			};
			_PageUpCharBtn.onClick = () => {
				List<string> pageWordsList =AlveRa.SogouInput.PageUp();
				_currentGetWordsList = pageWordsList;
				if(pageWordsList.Count>0)
					SetInputMutilRecommandList(pageWordsList);
			};
			_MoreCharBtn.SetActive(false);

			_CloseMoreSymbolBtn = Util.GetObjectExactMatch(this.gameObject, "CloseMoreSymbolBtn").GetComponent<BFButton>();
			_CloseMoreSymbolBtn.onClick = () => {
				_SymbolMore.SetActive(false);
			};
            

			_CloseMoreCharBtn = Util.GetObjectExactMatch(this.gameObject, "CloseMoreCharBtn");
			BFButton closeMoreCharbtn = _CloseMoreCharBtn.GetComponent<BFButton>();
			closeMoreCharbtn.gameObject.SetActive(false);
			// Closing the multi-row panel moves the shared buttons back into the single row by
			// redrawing it from the same list.
			closeMoreCharbtn.onClick = () => {
				_RecommandMore.SetActive(false);
				SetInputRecommandList(_currentGetWordsList);
				
				_CloseMoreCharBtn.gameObject.SetActive(false);
				_PageDownCharBtn.gameObject.SetActive(false);
				_PageUpCharBtn.gameObject.SetActive(false);
			};
			BFButton bfBtn = _MoreCharBtn.GetComponent<BFButton> ();
			// Opens the multi-row panel with the current list, shows the paging and close buttons,
			// and hides the symbol panel if it is showing.
			bfBtn.onClick = () => {
				bfBtn.gameObject.SetActive(false);
				SetInputMutilRecommandList(_currentGetWordsList);
				_CloseMoreCharBtn.gameObject.SetActive(true);
				_PageDownCharBtn.gameObject.SetActive(true);
				_PageUpCharBtn.gameObject.SetActive(true);
				if(_SymbolMore.activeInHierarchy)
				_SymbolMore.SetActive(false);
			};
			_RecommandMore.SetActive (false);


            m_SelfInputField = Util.GetObjectExactMatch(this.gameObject, "SelfInputField").GetComponent<InputField3D>();

            _SelfInputTextBg = Util.GetObjectExactMatch(this.gameObject, "InputTextBg").GetComponent<RectTransform>();

            // Key tables are JSON arrays with single-quoted strings, parsed by JsonFx. Their order
            // fixes each key's slot, and the names "up", "delete", "language", " " and "enter"
            // pick special prefabs in CreateOneKey.
            string lowStr = "['q','w','e','r','t','y','u','i','o','p','a','s','d','f','g','h','j','k','l','up','z','x','c','v','b','n','m','delete','language',' ','enter']";
            string highStr = "['Q','W','E','R','T','Y','U','I','O','P','A','S','D','F','G','H','J','K','L','up','Z','X','C','V','B','N','M','delete','language',' ','enter']";
            // Both tables have 11 entries with the toggle at index 9, so the number/symbol grid
            // needs at least 11 children.
            string numStr = "['1','2','3','4','5','6','7','8','9','numbtn', '0']";
            string symbolStr = "['，','。','！','？', '@','-','$','_','&','symblebtn', '#+=...']";
            // 22 entries, so _SymbolMoreRoot can hold at most 22 children.
            string moreSymbolStr = "['~','`','#','%','^','*','(',')','-','_','+','=','{','}','[',']','|','<','>',':',';', '\"']";

            m_lowKeys = JsonReader.Deserialize<string[]>(lowStr);
            m_highKeys = JsonReader.Deserialize<string[]>(highStr);
            m_numKeyStrs = JsonReader.Deserialize<string[]>(numStr);
            m_symbolKeyStrs = JsonReader.Deserialize<string[]>(symbolStr);
            m_moreSymbolStrs = JsonReader.Deserialize<string[]>(moreSymbolStr);


			// Start lowercase, set the IME mode, build the keys, then relabel them;
			// SwitchKeyboardToLower depends on Init having filled m_CommonKeyCacheList.
			m_KeysNow = m_lowKeys;

			SetLanguageMode ();
			Init (m_KeysNow);
			SwitchKeyboardToLower ();
		}
		/// <summary>
		/// Turns on editor state and appends an empty string, which just places the cursor mark at
		/// the end.
		/// </summary>
		public void SetInputActive() 
		{
			isEditorState = true;
			SetRegisterText(string.Empty,false);
		}
		/// <summary>
		/// With isEditorState false, SetRegisterText only strips the cursor mark and writes
		/// nothing.
		/// </summary>
		public void OnDisable() 
		{
			isEditorState = false;
			SetRegisterText(string.Empty,false);
		}
      
        /// <summary>
        /// Charlist不能大于键盘上总的字符
        /// </summary>
        /// <param name="charList"></param>
        public void Init(string[] charList)
        {
            // Makes Init callable before Unity runs Awake, and the guard in Awake stops a second
            // setup.
            Awake();
            if (m_NormalKey == null)
            {
                Debug.LogError("key button is not exist !");
                return;
            }
            

            var xOffsetPos = 0f;

            //切换的行
            int tmpCurLine = -1;
            Transform lineTrans = null;
            int lineItemCount = 0;// 每行的项目个数
            int curContentIndex = 0;//当前的字符索引
            int curLineIndex = 1;
            int curLineContentCount = 0;//当前行的字符个数
            
            // Walks the table once, filling each row up to its LineItemCount before moving on to
            // the next row name.
            for (int index = curContentIndex; index < charList.Length; index++)
            {
                //切换到下一行
                if (tmpCurLine != curLineIndex)
                {
                    tmpCurLine = curLineIndex;
                    lineTrans = m_CommonKeyGrid.transform.FindChild("Line" + tmpCurLine);
                    
                    // When no child named LineN exists, creation stops and later entries get no
                    // key. SwitchKeyboardNormalUp needs a key for every entry, so the rows must
                    // hold the whole table.
                    if (lineTrans == null)
                    {
                        break;
                    }
                    // Example: with LineItemCount 10, entries 0 to 9 go in Line1, and entry 10
                    // switches to Line2.
                    lineItemCount = lineTrans.GetComponent<KeypadLineCount>().LineItemCount;
                    curLineContentCount = 0;
                    xOffsetPos = 0;
                }
                if (lineTrans == null)
                {
                    Debug.LogError("lineTrans is not exist!");
                    continue;
                }

                // Keys in row 4 get 36 units of spacing instead of the default 18.
                if (tmpCurLine == 4)
                {
                    xOffsetPos = CreateOneKey(lineTrans, m_CommonKeyCacheList, charList[index].ToString(), charList[index], xOffsetPos, 36);
                }
                else
                {
                    xOffsetPos = CreateOneKey(lineTrans, m_CommonKeyCacheList, charList[index].ToString(), charList[index], xOffsetPos);
                }
                
                curLineContentCount++;
                if (curLineContentCount >= lineItemCount)
                {
                    curLineIndex++;
                }

            }

            //cache  inital
            foreach (Transform tmtrans in m_SymbolNumKeyGrid)
            {
                // Cached in child order, so SetRightNumSymbolKeyPadData can relabel them by index.
                m_NumSymbolkeyCacheList.Add(tmtrans.gameObject);
            }
            //show 
            SetRightNumSymbolKeyPadData();

            int tmpIndex = 0;
            // Indexes m_moreSymbolStrs by child order.
            foreach (Transform tmoriInfo in _SymbolMoreRoot.transform)
            {
                var tmpSymbolStr = m_moreSymbolStrs[tmpIndex];
                CreateNumSymbolOneKey(_SymbolMoreRoot.transform, tmpSymbolStr, tmpSymbolStr, tmoriInfo.gameObject);
                tmpIndex++;
            }
            // Needs _enterKeyBtn, which CreateOneKey sets only when an "enter" entry has been
            // placed.
            CheckEnterKey();
        }

        /// <summary>
        /// Relabels the first 11 cached grid keys from the digit or symbol table and rebinds their
        /// clicks; it never creates objects.
        /// </summary>
        public void SetRightNumSymbolKeyPadData()
        {
            if (m_isRightNum)
            {
                for (int index = 0; index < m_numKeyStrs.Length; index++)
                {
                    CreateNumSymbolOneKey(m_SymbolNumKeyGrid, m_numKeyStrs[index].ToString(), m_numKeyStrs[index],m_NumSymbolkeyCacheList[index]);
                }
            }
            else
            {
                for (int index = 0; index < m_symbolKeyStrs.Length; index++)
                {
                    CreateNumSymbolOneKey(m_SymbolNumKeyGrid, m_symbolKeyStrs[index].ToString(), m_symbolKeyStrs[index], m_NumSymbolkeyCacheList[index]);
                }
            }
        }

        /// <summary>
        /// 创建按键
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="keyName"></param>
        /// <param name="keyValue"></param>
        /// <param name="xOffsetPos"></param>
        /// <returns></returns>
        public float CreateOneKey(Transform parent, List<GameObject> keyCacheList, string keyName, object keyValue, float xOffsetPos, float padding = 18)
        {
            // The special names pick their own prefab, and every other name uses the normal key
            // prefab.
            GameObject prefab;
            if (keyName == "delete")
            {
                prefab = m_DeleteKey.gameObject;
            }
            else if (keyName == "up")
            {
                prefab = m_UpKey.gameObject;
            }
            else if (keyName == "folded")
            {
                prefab = m_FolderKey.gameObject;
            }
            else if (keyName == "enter")
            {
                prefab = m_EnterKey.gameObject;
            }
            else if (keyName == "language")
            {
                prefab = m_SpecialKey.gameObject;
            }
            else if (keyName == " ")
            {
                prefab = m_SpaceKey.gameObject;
            }
            else
            {
                prefab = m_NormalKey.gameObject;
            }
            // Clones the prefab and records it in the cache list, whose order later relabelling
            // relies on.
            GameObject keyObj = GameObject.Instantiate(prefab);
            keyCacheList.Add(keyObj);
            BFButton btn = keyObj.GetComponent<BFButton>();
            if (keyName == "enter")
            {
                _enterKeyBtn = btn;
            }
            btn.Data = keyValue;
            btn.onClick = () =>
            {
                SelectKeyBtn(btn);
            };
            Text label = keyObj.transform.FindChild("Text").GetComponent<Text>();
            SetLabelData(label, keyName);
            keyObj.name = keyName;
            keyObj.transform.SetParent(parent, false);
            RectTransform rect = keyObj.transform.GetComponent<RectTransform>();
            keyObj.transform.localScale = new Vector3(1, 1, 1);
            keyObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // The key is anchored at the parent's left middle and centred at the running offset.
            // Example: offset 0, width 80 and padding 18 give centre 40 and return 98 for the next
            // key.
            keyObj.transform.localPosition = new Vector3(xOffsetPos + rect.sizeDelta.x / 2, 0, 0);
            rect.anchorMin = new Vector2(0, 0.5f);
            rect.anchorMax = new Vector2(0, 0.5f);
            xOffsetPos += rect.sizeDelta.x + padding;


            
            return xOffsetPos;
        }
        public void CreateNumSymbolOneKey(Transform parent, string keyName, object keyValue, GameObject itemObj)
        {
            // Reuses an existing object, and assigning onClick replaces its previous handler, so
            // repeated calls do not stack clicks.
            GameObject keyObj = itemObj;
            BFButton btn = keyObj.GetComponent<BFButton>();
            btn.Data = keyValue;
            btn.onClick = () =>
            {
                SelectKeyBtn(btn);
            };
            Text label = keyObj.transform.FindChild("Text").GetComponent<Text>();
            SetLabelData(label, keyName);
            keyObj.name = keyName;
        }



        /// <summary>
        /// 处理换向按钮
        /// </summary>
        public void CheckEnterKey()
        {
            // An empty composition shows the icon and tags the key "enterline"; any text shows the
            // label and tags it "enterok".
            var tmpText = m_SelfInputField.text;
            if (string.IsNullOrEmpty(tmpText))
            {
                _enterKeyBtn.transform.FindChild("EnterText").gameObject.SetActive(false);
                _enterKeyBtn.transform.FindChild("Icon").gameObject.SetActive(true);
					_enterKeyBtn.Data = "enterline";
                }
                else
                {

                    _enterKeyBtn.transform.FindChild("EnterText").gameObject.SetActive(true);
                    _enterKeyBtn.transform.FindChild("Icon").gameObject.SetActive(false);
					_enterKeyBtn.Data = "enterok";
                }
        }
        /// <summary>
        /// 处理回车、回退业务逻辑
        /// </summary>
        /// <param name="associateChar"></param>
        public void ResetRecommandModel(string associateChar)
        {
            // Any non-null argument, including an empty string, refreshes candidates: by
            // association on mobile, or from the fixed list elsewhere. Null skips that step. Both
            // fields are then cleared, and since empty text measures 0 wide, the composition
            // background shrinks to width 0.
            if (associateChar != null)
            {
                if (Application.isMobilePlatform)
                {
                    _currentGetWordsList = AlveRa.SogouInput.Associate(associateChar);
                    SetInputRecommandList(_currentGetWordsList);
                }
                else
                {

                    _currentGetWordsList = new List<string>(charList);
                    SetInputRecommandList(_currentGetWordsList);
                }
            }
            m_SelfInputField.text = string.Empty;
            m_RegisterInputField.text = string.Empty;
            ResetInputFieldBg(m_SelfInputField.textComponent, _SelfInputTextBg, 16);
        }

        /// <summary>
        /// Dispatches on the key object's name, which CreateOneKey, CreateNumSymbolOneKey and
        /// SwitchKeyboardNormalUp set to the table entry. Branches that return early skip the event
        /// forwarding below, and the rest fall through to it.
        /// </summary>
        public void SelectKeyBtn(BFButton btn)
        {
			_InputPlaceholder.text = string.Empty;
            // The event starts with no key and no character, and each branch fills in what the
            // input fields should receive.
            UnityEngine.Event e = new UnityEngine.Event();
            if (btn.name == "delete")
            {
                e.keyCode = KeyCode.Backspace;

                // Backspace with an empty composition deletes from the committed text instead.
                if (string.IsNullOrEmpty(this.m_SelfInputField.text))
                {
                    // Relies on the mark sitting after all typed characters. Example: "ab" plus
                    // the mark gives tmpText "ab" and delIndex 1, so Substring keeps "a" and
                    // SetRegisterText replaces the text with "a" plus a new mark. From an empty
                    // text, the clamp gives 0 and only the mark remains.
                    string tmpText = m_RegisterInputText.text.Replace(commonColor, string.Empty);
                    int delIndex = Mathf.Clamp(tmpText.Length - 1, 0, tmpText.Length);
                    string tmpDelInputText = m_RegisterInputText.text.Substring(0, delIndex);
                    SetRegisterText(tmpDelInputText,true);
                }
               
            }
            else if (btn.name == "folded")
            {
                
            }
            else if (btn.name == "enter")
            {
                e.keyCode = KeyCode.Return;
                // Commits the composition. ResetRecommandModel then clears both fields, but the
                // text is read before the clearing, so association uses the committed text.
                if (!string.IsNullOrEmpty(this.m_SelfInputField.text))
                {
                    SetRegisterText(this.m_SelfInputField.text,false);
                }
                ResetRecommandModel(this.m_SelfInputField.text);
                CheckEnterKey();
                
                    return;
                }
            else if (btn.name == "language")
            {
                //切换语种
                m_isEnglish = !m_isEnglish;
                // The label shows the other language, so it is redrawn after the flag flips.
                Text label = btn.transform.FindChild("Text").GetComponent<Text>();
                SetLabelData(label, "language");
                SetLanguageMode();
            }
            else if (btn.name == "numbtn")
            {
                // "numbtn" swaps the grid to symbols and "symblebtn" swaps it back to digits,
                // since the toggle sits in the same slot in both tables.
                m_isRightNum = false;
                SetRightNumSymbolKeyPadData();
                return;
            }
            else if (btn.name == "symblebtn")
            {
                m_isRightNum = true;
                SetRightNumSymbolKeyPadData();
                return;
            }
            else if (btn.name == "up")
            {
                m_isUp = !m_isUp;
                SwitchKeyboardNormalUp();
            }
            else if (btn.name == " ")
            {
                // With a composition, space commits the first candidate if there is one. Without
                // candidates, tmpStr stays null, nothing is committed, and ResetRecommandModel
                // only clears the fields.
                if (!string.IsNullOrEmpty(this.m_SelfInputField.text))
                {
                    string tmpStr = null;
                    if (_currentGetWordsList != null && _currentGetWordsList.Count > 0)
                    {
                        tmpStr = _currentGetWordsList[0];
                    }
                    if (tmpStr != null)
                    {
                        SetRegisterText(tmpStr,false);
                    }
                    ResetRecommandModel(tmpStr);
                }
                else
                {
                    // With an empty composition, space is appended as a literal character.
                    SetRegisterText(" ", false);
                }
            }
            else if (btn.name == "#+=...")
            {
                if (!_SymbolMore.activeInHierarchy)
                {
                    _SymbolMore.SetActive(true);
                }
                return;
            }
            else 
            {
                // For every other key, Data holds the key string, which is turned into one
                // character.
                e.character = System.Convert.ToChar(btn.Data);
                MatchCollection halfWidthChars = Regex.Matches(e.character.ToString(), "[a-zA-Z]");

                // A non-Latin character typed with an empty composition, such as a digit or "，",
                // is committed at once and used for association, without reaching the input
                // fields. Example: pressing "1" appends "1" and refreshes candidates from "1".
                if (halfWidthChars.Count == 0 && m_SelfInputField.text.Length == 0)
                {
                    SetRegisterText(e.character.ToString(),false);
                    ResetRecommandModel(e.character.ToString());
                    return;
                }
            }

            if (m_SelfInputField != null)
            {
                // Letters, backspace and keys that fall through reach both input fields as events,
                // and the composition background is then resized with 16 units of padding.
                m_SelfInputField.ProcessEvent(e);
                ResetInputFieldBg(m_SelfInputField.textComponent, _SelfInputTextBg, 16);
                if (UnityEngine.Application.isMobilePlatform)
                {
                    
                    // A non-empty composition asks for conversions, while an empty one, for
                    // example after backspacing it away, falls back to association on the
                    // committed text.
                    if (m_SelfInputField.text.Length != 0)
                    {
                        _currentGetWordsList = AlveRa.SogouInput.GetWords(m_SelfInputField.text);
                    }
                    else
                    {
                        // Uses the last five characters of the committed text, without the cursor mark, for association.
                        var tmpText = m_RegisterInputText.text.Replace(commonColor, string.Empty);
                        // Example: "abcdefg" gives Clamp(2, 0, 7) = 2 and so "cdefg", while "abc"
                        // clamps to 0 and is used whole.
                        var tmpStr = tmpText.Substring(Mathf.Clamp(tmpText.Length - 5, 0, tmpText.Length));
                        _currentGetWordsList = AlveRa.SogouInput.Associate(tmpStr);
                    }
                    
                    SetInputRecommandList(_currentGetWordsList);
                }
                else
                {

                    _currentGetWordsList = new List<string>(charList);
                    SetInputRecommandList(_currentGetWordsList);
                }
            }
            if (m_RegisterInputField != null)
            {
                m_RegisterInputField.ProcessEvent(e);
                

            }
            

            CheckEnterKey();

          
        }
        /// <summary>
        /// Picks the AlveRa.SogouInput mode from m_isEnglish. Awake calls it before any typing, and
        /// the language key calls it after each toggle.
        /// </summary>
        public void SetLanguageMode()
        {
            if (m_isEnglish)
            {
				AlveRa.SogouInput.SetInputMode(AlveRa.SogouInput.IME_TYPE_ENGLISH, 2);
			}
            else
            {
                AlveRa.SogouInput.SetInputMode(AlveRa.SogouInput.IME_TYPE_PINYIN, 2);
			}
        }
        /// <summary>
        /// 输入文字的候选
        /// </summary>
        /// <param name="tmcharList"></param>
        public void SetInputMutilRecommandList(List<string> tmcharList)
        {
            // Lays candidates out left to right from x 40 and wraps when a button's right edge
            // would pass 1130. New rows start at x 30 and sit 90 units lower, and layout stops at
            // the fourth wrap, so at most four rows show.
            _RecommandMore.SetActive(true);
            List<string> charList = tmcharList;
            float xOffsetPos = 40;
            int index = 0;
            int lastIndex = 0;
            int _CurLineNum = 0;
            int posCount = 90;
            if(charList != null)
            for (index = 0; index < charList.Count; index++)
            {
                BFButton tempBtn = null;
                // Reuses pool buttons by index and clones the template only when the pool is too
                // short.
                if (_ButtonList.Count > index)
                {
                    tempBtn = _ButtonList[index];
                }
                else
                {
                    var prefab = _RecommandTextBtn.gameObject;
                    GameObject keyObj = GameObject.Instantiate(prefab);
                    tempBtn = keyObj.GetComponent<BFButton>();
                    _ButtonList.Add(tempBtn);
                }

					tempBtn.transform.FindChild("ImageBg").gameObject.SetActive(true);
					
					RectTransform tempBtnFillImageRect = tempBtn.transform.FindChild("FillImage").gameObject.GetComponent<RectTransform>();
					tempBtnFillImageRect.sizeDelta = new Vector2( tempBtnFillImageRect.sizeDelta.x , 70 );
					
					RectTransform tempBtnRect = tempBtn.gameObject.GetComponent<RectTransform>();
					
					tempBtnRect.SetParent(this._RecommandMoreList.transform, false);
					// Resets y to -30 on the same RectTransform whose y is read again below, so a
					// reused button does not carry over its old row offset.
					tempBtnRect.anchoredPosition = new Vector2( tempBtnRect.anchoredPosition.x , -30);
					
					string contentChar = charList[index];
					tempBtn.Data = charList[index];
					// Picking a candidate here appends it, closes the panel, refreshes candidates
					// from the picked word, and clears both fields.
					tempBtn.onClick = () =>
					{
						
						if (m_RegisterInputText != null)
						{
							this.SetRegisterText(tempBtn.Data as string,false);
							this._RecommandMore.SetActive(false);
						}
						if (Application.isMobilePlatform)
						{
							_currentGetWordsList = AlveRa.SogouInput.Associate(tempBtn.Data as string);
							SetInputRecommandList(_currentGetWordsList);
						}
						else
						{
							 
							_currentGetWordsList = new List<string>(this.charList);
							 SetInputRecommandList(_currentGetWordsList);

						}
                        
                        m_SelfInputField.text = string.Empty;
                        m_RegisterInputField.text = string.Empty;
                        ResetInputFieldBg(m_SelfInputField.textComponent, _SelfInputTextBg, 16);


					};
					
					
				RectTransform rect = tempBtn.gameObject.GetComponent<RectTransform>();
				tempBtn.gameObject.SetActive(true);
				Text label = tempBtn.transform.FindChild("Text").GetComponent<Text>();
				label.text = contentChar;
				
				var tmpFillImg = tempBtn.transform.FindChild("FillImage").GetComponent<UnityEngine.UI.Image>();
				tmpFillImg.fillAmount = 0;
				
				// Sizes the button to its label width with no padding and returns that width.
				var xWidth = ResetInputFieldBg(label, rect,0);
				if (xOffsetPos + xWidth > 1130)
				{
					_CurLineNum++;
					if (_CurLineNum > 3)
					{
						break;
					}
					xOffsetPos = 30;
				}
				lastIndex = index;
				
				
				// Example: on the third row (_CurLineNum 2), y = -30 - 180 - 10 = -220. An offset
				// of 40 and a width of 60 centre the button at x 70, and the next offset becomes
				// 150.
				rect.anchoredPosition = new Vector2(xOffsetPos + xWidth / 2, rect.anchoredPosition.y - posCount * _CurLineNum - 10);
				xOffsetPos += xWidth + 50;
				
			}
            // Hides pool buttons past the last one placed, including a button that was activated
            // just before a break.
            for (int temIndex = lastIndex + 1; temIndex < _ButtonList.Count; temIndex++)
            {
                _ButtonList[temIndex].gameObject.SetActive(false);
            }
            CheckEnterKey();


        }
        /// <summary>
        /// 输入文字的候选：最多10个候选文字
        /// </summary>
        /// <param name="tmcharList"></param>
        public void SetInputRecommandList(List<string> tmcharList)
        {
           
            // Places candidates in one row from x 0 with 30 units between them. The first one
            // whose centre would pass 1226 is hidden, ends the loop, and turns on the More button.
            List<string> charList = tmcharList;
            float xOffsetPos = 0;
            int index = 0;
            bool canMoreBtnVisible =false;
            if(charList != null)
                for (index = 0; index < charList.Count; index++)
                {
                    BFButton tempBtn = null;
                    if (_ButtonList.Count > index)
                    {
                        tempBtn = _ButtonList[index];
                    }
                    else
                    {
                        var prefab = _RecommandTextBtn.gameObject;
                        GameObject keyObj = GameObject.Instantiate(prefab);
                        tempBtn = keyObj.GetComponent<BFButton>();
                        _ButtonList.Add(tempBtn);
                    }
					tempBtn.transform.FindChild("ImageBg").gameObject.SetActive(false);
					RectTransform tempBtnRect = tempBtn.gameObject.GetComponent<RectTransform>();
					
					tempBtnRect.SetParent(this._RecommandRoot.transform, false);
					RectTransform tempBtnFillImageRect = tempBtn.transform.FindChild("FillImage").gameObject.GetComponent<RectTransform>();
					tempBtnFillImageRect.sizeDelta = new Vector2( tempBtnFillImageRect.sizeDelta.x , 60 );
					
					string contentChar = charList[index];
					tempBtn.Data = charList[index];
					tempBtn.onClick = () =>
					{
						
						if (m_RegisterInputText != null)
						{
							// Uses the default isInstead false, so the word is appended after the
							// committed text.
							this.SetRegisterText(tempBtn.Data as string);
						}
						if (Application.isMobilePlatform)
						{
							_currentGetWordsList = AlveRa.SogouInput.Associate(tempBtn.Data as string);
							SetInputRecommandList(_currentGetWordsList);
						}
						else
						{
							 
							_currentGetWordsList = new List<string>(this.charList);
							 SetInputRecommandList(_currentGetWordsList);

						}
                        m_SelfInputField.text = string.Empty;
                        m_RegisterInputField.text = string.Empty;
					 ResetInputFieldBg(m_SelfInputField.textComponent, _SelfInputTextBg, 16);

					};
					
					
					RectTransform rect = tempBtn.gameObject.GetComponent<RectTransform>();
					tempBtn.gameObject.SetActive(true);
					Text label = tempBtn.transform.FindChild("Text").GetComponent<Text>();
					label.text = contentChar;
					
					var tmpFillImg = tempBtn.transform.FindChild("FillImage").GetComponent<UnityEngine.UI.Image>();
					tmpFillImg.fillAmount = 0;
					
					var xWidth = ResetInputFieldBg(label, rect,0);
					// Example: an offset of 1200 and a width of 60 give centre 1230, which is over
					// 1226, so this candidate and every later one are left out of the row.
					if (xOffsetPos + xWidth / 2 > 1226)
					{
						tempBtn.gameObject.SetActive(false);
						canMoreBtnVisible = true; 
						break;
					}
					rect.anchoredPosition = new Vector2(xOffsetPos + xWidth / 2, 34);
					xOffsetPos += xWidth + 30;
				
			}
            
			if(canMoreBtnVisible){
				_MoreCharBtn.SetActive(true);
				var tmpFillImg = _MoreCharBtn.transform.FindChild("FillImage").GetComponent<UnityEngine.UI.Image>();
				tmpFillImg.fillAmount = 0;
			}else{
				_MoreCharBtn.SetActive(false);
			}

            // After a full pass, index equals the list count. After a break, it points at the
            // button just hidden, so every later pool button is hidden too.
            for (int temIndex = index; temIndex < _ButtonList.Count; temIndex++)
            {
                _ButtonList[temIndex].gameObject.SetActive(false);
            }
            CheckEnterKey();
        }
        /// <summary>
        /// Sets bg's width to the text's advance width plus pad, drops pad when that width is 0,
        /// moves bg to x 0 and returns the new width. Example: text width 120 with pad 16 gives
        /// 136, and empty text gives 0.
        /// </summary>
        public float ResetInputFieldBg(Text txt, RectTransform bg, int pad = 0)
        {
            float width = GetStringWidth(txt.text, txt.font, txt.fontSize);
            if (width == 0)
            {
                pad = 0;

            }
            bg.sizeDelta = new Vector2(width + pad, bg.sizeDelta.y);
            bg.anchoredPosition = new Vector2(0, bg.anchoredPosition.y);
            return bg.sizeDelta.x;
        }
        #region 设置字体width
        /// <summary>
        /// 获取宽度
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="fontsize"></param>
        /// <returns></returns>
        float GetStringWidth(string text, Font font, int fontsize)
        {
            // Requesting the characters first lets GetCharacterInfo return glyph data at this
            // size; the width is the sum of each character's advance.
            font.RequestCharactersInTexture(text, fontsize);
            CharacterInfo characterInfo;
            float width = 0;
            for (int i = 0; i < text.Length; i++)
            {
                font.GetCharacterInfo(text[i], out characterInfo, fontsize);
                width += characterInfo.advance;
            }
            return width;
        }
        #endregion

        /// <summary>
        /// 切换大小写时，切换对应
        /// </summary>
        public void SwitchKeyboardToLower()
        {
            // Forces lowercase and relabels the keys; Awake calls it at the end of setup.
            m_isUp = false;
            SwitchKeyboardNormalUp();
        }
        /// <summary>
        /// 点击大小写是切换大小写功能
        /// </summary>
        public void SwitchKeyboardNormalUp()
		{
			// Relabels the existing letter keys in place, changing name and Data together so that
			// both SelectKeyBtn's dispatch and the typed character follow the new case.
			if (m_isUp) {
				m_KeysNow = m_highKeys;
			}
            else
            {
                m_KeysNow = m_lowKeys;
            }
            
			//修改键值显示以及键对应的键值自定义标记
			for (int i = 0;i < m_KeysNow.Length;i++)
			{
                // Assumes a cached key exists for every index of m_KeysNow.
                GameObject item = m_CommonKeyCacheList[i];
                Text label = item.transform.FindChild("Text").GetComponent<Text>();
                SetLabelData(label, m_KeysNow[i]);
                item.name = m_KeysNow[i];
                if (m_KeysNow[i] == "up")
                {

                    // The up key enables one of its two images to match the current case.
                    Transform tmpHighUp = item.transform.FindChild("UpCharImage");
                    Transform tmpLowUp = item.transform.FindChild("LowCharImage");
                    if (m_isUp)
                    {
                        tmpHighUp.GetComponent<Image>().enabled = true;
                        tmpLowUp.GetComponent<Image>().enabled = false;

                    }
                    else
                    {
                        tmpHighUp.GetComponent<Image>().enabled = false;
                        tmpLowUp.GetComponent<Image>().enabled = true;
                    }
                }

				BFButton btn = item.GetComponent<BFButton>();
				btn.Data = m_KeysNow[i];
			}
		}
		/// <summary>
		/// 设置按键的label
		/// </summary>
		/// <param name="txt"></param>
		/// <param name="txtValue"></param>
		public void SetLabelData(Text txt,string txtValue)
		{
			// "language" shows the other language's character, "numbtn" and "symblebtn" show fixed
			// glyphs, and every other value is shown as it is.
			if (txtValue == "language")
			{
				if (m_isEnglish)
				{
					txt.text = "中";
				}
				else
				{
					txt.text = "英";
				}
			}
            else if (txtValue == "numbtn")
            {
                txt.text = "符";
            }
            else if (txtValue == "symblebtn")
            {
                txt.text = "数";
            }
			else
			{
				txt.text = txtValue;
			}
		}

		/// <summary>
		/// 设置输入框状态为未激活
		/// </summary>
		public void DeactivateInputField()
		{
            // Marks the keypad hidden and deactivates the register field when one is set.
            _isKeyPadShow = false;
			if (m_RegisterInputField != null)
			{
				m_RegisterInputField.DeactivateInputField();
			}
		}

		/// <summary>
		/// 设置输入框文字
		/// </summary>
		/// <param name="str">文字内容</param>
		public void SetRegisterText(string str,bool isInstead = false)
        {
            //太长的内容删除掉一部分
            if (m_RegisterInputText.text.Length > 350)
            {
                // Once the text passes 350 characters, the first 150 are dropped, so 360 becomes
                // 210. The count includes the cursor mark and its markup, and this runs before the
                // new text is added.
                m_RegisterInputText.text = m_RegisterInputText.text.Substring(150);
            }
            Debug.LogError(str + ", " + isEditorState);
            // isInstead replaces the whole text with str, and otherwise str is appended. In both
            // cases Replace first removes every copy of the mark, and str and a new mark are
            // written only while isEditorState is true.
            if (isInstead)
            {
                if (m_RegisterInputText.text.EndsWith(commonColor))
                {
                    m_RegisterInputText.text = m_RegisterInputText.text.Replace(commonColor, string.Empty);
                }
                if (isEditorState)
                {
                    m_RegisterInputText.text = str + commonColor;
                }
            }
            else
            {
                if (m_RegisterInputText.text.EndsWith(commonColor))
                {
                    m_RegisterInputText.text = m_RegisterInputText.text.Replace(commonColor, string.Empty);
                }
                if (isEditorState)
                {
                    m_RegisterInputText.text += str + commonColor;
                }
            }

			// Marks the CurvedUI vertex effect on the text dirty so it is rebuilt after the text
			// change.
			m_RegisterInputText.GetComponent<CurvedUIVertexEffect>().SetDirty(); 
		}
	}
}
