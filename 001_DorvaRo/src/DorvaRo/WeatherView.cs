/*
 * Weather panel that registers WeatherViewAction on bind and finds its "Image" child each time it
 * is enabled. Each open hides that image when the skin setting is 1 and shows it for any other
 * skin.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// 天气信息界面
    /// </summary>
    public class WeatherView : BaseView
    {

        private Transform _image;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(WeatherViewAction).Name);
        }

        public void OnEnable()
        {
            // OnOpen uses this lookup, so it depends on OnEnable having run first.
            _image = transform.FindChild("Image");
        }

        public override void OnOpen()
        {
            base.OnOpen();
            var skin = Singleton<SettingDataController>.Instance.GetSkin();
            if (skin == 1)
            {
                _image.gameObject.SetActive(false);
            }
            else
            {
                _image.gameObject.SetActive(true);
            }
        }
    }
}
