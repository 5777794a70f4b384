/*
 * Brightness popup that keeps its LightItem children in step with the stored play brightness.
 * SetBrightness gathers the items once, caches their label texts by index, and highlights the
 * first item whose numeric Param is at least the current play brightness. It then re-applies the
 * stored brightness. SetBrightnessByItem restyles every item from the cached texts: the chosen one
 * blue and not clickable, the rest white and clickable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unitycoding;
namespace DorvaRo
{
    public class LightComponent : PopComponent
    {
        private SettingDataController _settingDataController;
        /// <summary>
        /// Label texts by list index, captured before any coloring, so SetItem colors the text as
        /// it first was rather than an earlier colored result.
        /// </summary>
        private Dictionary<int, string> dic = new Dictionary<int, string>();
        public LightComponent()
        {
        }
        private List<LightItem> _lightList;
        public void SetBrightness()
        {
            if (_settingDataController == null)
            {
                _settingDataController = Singleton<SettingDataController>.Instance;
            }
            if (_lightList == null)
            {
                dic.Clear();
                _lightList = new List<LightItem>(transform.GetComponentsInChildren<LightItem>());
                // Reversed so that index 0 is the item that comes last in hierarchy order; only
                // indices 0 to 2 get a cached text.
                _lightList.Reverse();
                dic[0] = _lightList[0].GetComponentInChildren<Text>().text;
                dic[1] = _lightList[1].GetComponentInChildren<Text>().text;
                dic[2] = _lightList[2].GetComponentInChildren<Text>().text;

            }
            // Picks the first item whose Param is not below the play brightness. For example, with
            // Params 30, 60 and 100 in list order and a brightness of 45, the 60 item is chosen.
            // If none qualifies, nothing is highlighted.
            for (int i = 0; i < _lightList.Count; i++)//恢复normal状态
            {
                _lightList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;
                if (_settingDataController.GetPlayBrightness() <= Convert.ToInt32(_lightList[i].Param))
                {
                    SetBrightnessByItem(_lightList[i]);
                    break;
                }
            }
            _settingDataController.CurrentBrightness = _settingDataController.GetBrightness();
            _settingDataController.SetPlayBrightness(_settingDataController.GetPlayBrightness());
        }
        /// <summary>
        /// Reads _lightList, so SetBrightness must have run once before; LightItem.Show calls this
        /// on click.
        /// </summary>
        public void SetBrightnessByItem(LightItem item)
        {
            DebugHelper.LogError(item.name);
            for (int i = 0; i < _lightList.Count; i++)
            {
                DebugHelper.LogError(i + _lightList[i].name);

                _lightList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;//恢复normal状态
                if (_lightList[i] == item)//三个item对应状态
                {
                    SetItem(_lightList[i], new Color(70f / 255, 128f / 255, 203f / 255), false, i);//蓝色，不可点击
                }
                else
                {
                    SetItem(_lightList[i], new Color(1, 1, 1), true, i);//白色，可点击
                }
            }
        }
        private void SetItem(LightItem item, Color color, bool isClicked, int index)
        {
            item.GetComponentInChildren<Text>().text = UnityUtility.ColorString(dic[index], color);
            item.GetComponent<BFButton>().Clickable = isClicked;
        }
    }
}
