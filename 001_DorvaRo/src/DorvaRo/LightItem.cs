/*
 * Brightness option. A click collapses the popup, has the parent LightComponent restyle all
 * options with this one selected, and then applies Param as the play brightness.
 */
using System;
using UnityEngine;
namespace DorvaRo
{
    public class LightItem : PopItem
    {
        private SettingDataController _settingDataController;
        public LightItem()
        {

        }
        protected override void OnLoad()
        {
            base.OnLoad();
            _settingDataController = Singleton<SettingDataController>.Instance;
        }
        protected override void Show()
        {
            base.Show();
            transform.GetComponentInParent<LightComponent>().SetBrightnessByItem(transform.GetComponent<LightItem>());
            // Param must be an integer string, otherwise Convert.ToInt32 throws FormatException.
            _settingDataController.SetPlayBrightness(Convert.ToInt32(Param));
        }
    }
}
