/*
 * Quality option in a popup list. A click reaches Show through PopItem's button wiring, collapses
 * the popup, and switches playback quality to the level named by Param. Choosing "4k" while the
 * device lacks HD ability and 4K is still locked instead reports an event and opens an OK/Cancel
 * confirmation. Only its OK path unlocks 4K and then switches quality the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DorvaRo
{
    public class DefinitionItem : PopItem
    {
        private OLVideoPlayerManager _videoPlayerManager;
        public DefinitionItem()
        {
        }
        protected override void OnLoad()
        {
            base.OnLoad();
            // Cached from the shared PlayViewDataController; ChangeQuality fetches it again if it
            // is still null when it is needed.
            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
        }
        protected override void Show()
        {
            base.Show();
            // All three conditions must hold for the prompt. Once OK clears IsLock4K, later 4k
            // clicks go straight to ChangeQuality.
            if (Param.Equals("4k") && !Services.PublicService.GetHDAbility() && Singleton<PlayViewDataController>.Instance.IsLock4K)//这里做4k判断
            {
                //首先send4k无权限
                Dictionary<string, string> para = new Dictionary<string, string>();
                para.Add("etype", "click");
                para.Add("clicktype", "unlocked");
                para.Add("pagetype", "vdp_claritychg");
                para.Add("tpos", "0");
                Services.PublicService.ReportMsg(para);
                // When this item's GameObject is inactive, the first PanoFollow among its
                // ancestors, inactive ones included, is disabled while the confirmation is open.
                // ConfirmHandleCallBack enables it again.
                if (!transform.gameObject.activeSelf)
                {
                    transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(false);
                }

                App.UIMgr.ShowConfirmationOkCancel("提示", "你当前的手机播放高清视频可能会导致黑屏或卡顿，是否强制开启高清播放能力!!", false, BasePopupView.PopupView_Type.OK_CANCEL, "确认", "取消", ConfirmHandleCallBack);
            }
            else
            {
                ChangeQuality();
            }
        }
        private void ConfirmHandleCallBack(BasePopupView.CALLBACK_BUTTON type, object obj)
        {
            // Runs for either button, so the PanoFollow disabled in Show is re-enabled whether the
            // user confirms or cancels.
            if (!transform.gameObject.activeSelf)
            {
                transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(true);
            }
            if (type == BasePopupView.CALLBACK_BUTTON.OK)
            {
                
                Singleton<PlayViewDataController>.Instance.IsLock4K = false;
                ChangeQuality();
                //这里确认切换到4k
                Dictionary<string, string> para = new Dictionary<string, string>();
                para.Add("etype", "click");
                para.Add("clicktype", "IDOK");
                para.Add("pagetype", "popup");
                para.Add("tpos", "0");
                Services.PublicService.ReportMsg(para);
            }
        }
        //切换清晰度
        private void ChangeQuality()
        {
            // The parent label is updated first. Then the DefinitionComponent above this item
            // resets its data, and then Param is mapped to a quality value and applied.
            SelectItemButton();
            if (_videoPlayerManager == null)
            {
                _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
            }
            transform.GetComponentsInParent<DefinitionComponent>(true)[0].ResetData();
            _videoPlayerManager.ChangeQuality(VideoDataUtils.GetQualityEnum(Param));
        }
        public override void SelectItemButton()
        {
            base.SelectItemButton();
            // Writes Param into the first Text found beneath this item's grandparent transform,
            // inactive ones included, so the owner shows the chosen quality.
            if (_popParentTransform.GetComponentInChildren<UnityEngine.UI.Text>(true))
            {
                _popParentTransform.GetComponentInChildren<UnityEngine.UI.Text>(true).text = Param.ToString();
            }
        }
    }
}
