using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// One column of the right filter (BFSideLineContainer). The main line lists the filter groups;
    /// gazing at a group opens nextLine with that group's options, and clicking an option reloads
    /// the list with every chosen option added to the url as keyname=id.
    /// </summary>
    public class BFSideLine : MonoBehaviour
    {
        /// <summary>
        /// Entry cloned for each group or option; its child Text named "Text" gets the title.
        /// </summary>
        public BFButton itemTemplate;
        /// <summary>
        /// Parent of the entries; this transform when not set.
        /// </summary>
        public Transform content;
        /// <summary>
        /// Line that shows the options of the group focused on this line; null on the last line.
        /// </summary>
        public BFSideLine nextLine;
        public BFImage bfImage;
        /// <summary>
        /// Width this line adds to the container's background, and the gap after it.
        /// </summary>
        public float targetWidth = 200f;
        public float sideSpace = 10f;
        public Horizon.Action resetBackImageAction;
        /// <summary>
        /// On an option line: the chosen option index for each group index of the main line.
        /// </summary>
        public Dictionary<int, int> _indexDic = new Dictionary<int, int>();

        private Dictionary<RightFilterData, List<RightFilterData>> _dic;
        private string _url;
        private List<RightFilterData> _datas = new List<RightFilterData>();
        private List<BFButton> _buttons = new List<BFButton>();
        private int _level;
        private int _groupIndex = -1;
        private BFSideLine _rootLine;

        /// <summary>
        /// Forgets the groups and the url of an earlier filter.
        /// </summary>
        public void ResetData()
        {
            _dic = null;
            _url = string.Empty;
            _groupIndex = -1;
            _rootLine = this;
            Clear();
        }

        public void InitData(Dictionary<RightFilterData, List<RightFilterData>> dic, string url)
        {
            _dic = dic;
            _url = url;
            _rootLine = this;
        }

        /// <summary>
        /// Shows count entries for datas; level is 0 for the main line and grows by one per line.
        /// </summary>
        public void Init(int count, List<RightFilterData> datas, int level)
        {
            Clear();
            _level = level;
            gameObject.SetActive(true);
            Transform parent = content != null ? content : transform;
            for (int i = 0; i < count && i < datas.Count; i++)
            {
                _datas.Add(datas[i]);
                BFButton button = GetButton(i, parent);
                Text label = GetLabel(button);
                if (label != null)
                {
                    label.text = datas[i].title;
                }
                int index = i;
                if (level == 0)
                {
                    button.getFocus = () => { OpenGroup(index); };
                }
                else
                {
                    button.onClick = () => { ChooseOption(index); };
                }
                button.SetNormal();
            }
            // Marks the option chosen before for this group.
            int chosen;
            if (level > 0 && _indexDic.TryGetValue(_groupIndex, out chosen) && chosen < _buttons.Count)
            {
                _buttons[chosen].SetSelectable();
            }
            if (bfImage != null)
            {
                bfImage.fillAmount = 1;
                bfImage.SetAllDirty();
            }
            if (resetBackImageAction != null)
            {
                resetBackImageAction();
            }
        }

        /// <summary>
        /// Hides every entry and forgets the shown data; the chosen options in _indexDic stay.
        /// </summary>
        public void Clear()
        {
            _datas.Clear();
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (_buttons[i] != null)
                {
                    _buttons[i].gameObject.SetActive(false);
                }
            }
        }

        private BFButton GetButton(int i, Transform parent)
        {
            // Entries are reused; new ones are cloned from the template.
            if (i < _buttons.Count && _buttons[i] != null)
            {
                _buttons[i].gameObject.SetActive(true);
                return _buttons[i];
            }
            BFButton button = Instantiate(itemTemplate);
            button.name = name + "_" + i;
            button.transform.SetParent(parent, false);
            button.gameObject.SetActive(true);
            if (i < _buttons.Count)
                _buttons[i] = button;
            else
                _buttons.Add(button);
            return button;
        }

        private Text GetLabel(BFButton button)
        {
            if (button.text != null)
                return button.text;
            GameObject textObj = Horizon.Util.GetObjectExactMatch(button.gameObject, "Text");
            return textObj != null ? textObj.GetComponent<Text>() : null;
        }

        private void OpenGroup(int index)
        {
            if (nextLine == null || _dic == null || index >= _datas.Count)
                return;
            List<RightFilterData> options;
            if (!_dic.TryGetValue(_datas[index], out options))
                return;
            nextLine._rootLine = _rootLine;
            nextLine._groupIndex = index;
            nextLine.resetBackImageAction = resetBackImageAction;
            nextLine.Init(options.Count, options, _level + 1);
        }

        private void ChooseOption(int index)
        {
            _indexDic[_groupIndex] = index;
            for (int i = 0; i < _buttons.Count && i < _datas.Count; i++)
            {
                if (i == index)
                    _buttons[i].SetSelectable();
                else
                    _buttons[i].SetNormal();
            }
            if (_rootLine != null)
            {
                _rootLine.ApplyFilter(this);
            }
        }

        /// <summary>
        /// Reloads the list from page 1 with the base url plus one keyname=id per chosen option.
        /// </summary>
        private void ApplyFilter(BFSideLine optionLine)
        {
            if (_dic == null || string.IsNullOrEmpty(_url))
                return;
            List<RightFilterData> groups = new List<RightFilterData>(_dic.Keys);
            string url = _url;
            foreach (KeyValuePair<int, int> pair in optionLine._indexDic)
            {
                if (pair.Key < 0 || pair.Key >= groups.Count)
                    continue;
                List<RightFilterData> options = _dic[groups[pair.Key]];
                if (pair.Value >= options.Count)
                    continue;
                RightFilterData option = options[pair.Value];
                url += (url.Contains("?") ? "&" : "?") + option.keyname + "=" + option.id;
            }
            // Filters are shown for category lists, so the reload is typed as one.
            App.Notifier.SendNotification(NotifyConstant.CallMainListDetailsViewProxyStart, url, (int)GlobalContentype.Category, -1, 1);
        }
    }
}
