/*
 * Left-side tab bar of the local section, with local, download, downloaded and fly buttons. Each
 * click handler writes its LocalType as the sub type on the top view and resets the other three
 * buttons to normal. It also enables or disables the category view and sends the matching
 * LocalViewInit notification that MainLocalDetailsViewAction handles. InitLocalBtn restores a
 * saved tab and page by waiting one frame, running the same handler and marking that button
 * selected.
 */
using UnityEngine;
using System.Collections;

namespace DorvaRo
{
    public class MainLocalLeftView : BaseView
    {
        /// <summary>
        /// Set in Awake, so the most recently awakened view replaces any earlier one.
        /// </summary>
        public static MainLocalLeftView Instance = null;

        public BFButton localBtn;
        public BFButton downloadBtn;
        public BFButton downloadedBtn;
        public BFButton flyBtn;

        /// <summary>
        /// Index of the active tab: 0 local, 1 download, 2 downloaded, 3 fly. InitLocalBtn uses the
        /// same numbering.
        /// </summary>
        private int _focusIndex = 0;

        /// <summary>
        /// Page sent with LocalViewInitLocalData; only InitLocalBtn sets it.
        /// </summary>
        private int _currentPage;

        public void Awake()
        {
            Instance = this;
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof (MainLocalLeftViewAction).Name);
        }

        public void OnEnable()
        {
            base.OnEnable();
            // Handlers are assigned again on every enable, replacing the earlier ones rather than
            // adding to them.
            localBtn.onClick = delegate
            {
                LocalBtnClick();
            };

            downloadBtn.onClick =delegate
                                 {
                                     DownloadBtnClick();

                                 };

            downloadedBtn.onClick =delegate
                                   {
                                       DownloadedBtnClick();

                                   };

            flyBtn.onClick =delegate
                            {
                                FlyBtnClick();

                            };
        }

        public void RefshAction(bool Clickable)
        {
            // Passes clickability to the category view through its static instance: the local tab
            // enables it and the fly tab disables it.
            MainLocalCategoryView.Instance.Refsh(Clickable);
        }

        void LocalBtnClick()
        {
            ViewInfo viewInfo = App.UIMgr.GetTopStackView();
            viewInfo.SetSubType(((int)LocalType.local).ToString());
            // The local tab records page type LOCAL, both download tabs record COMPLETE, and the
            // fly tab records no horizontal data.
            viewInfo.SetHorizonalVersionData(-1, (int)BasicConstant.BasicPageType.LOCAL, string.Empty, string.Empty, string.Empty, null);

            downloadBtn.SetNormal();
            downloadedBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryEnable");
            RefshAction(true);
            // The stored page goes to the details action, which applies it through SetPageNum.
            App.Notifier.SendNotification("LocalViewInitLocalData", new object[] { _currentPage });
            _focusIndex = 0;
            // Clearing _forwarding makes a later fly init with no payload refresh devices
            // directly.
            BFLocalDetail._forwarding = false;
        }

        void DownloadBtnClick()
        {
            ViewInfo viewInfo = App.UIMgr.GetTopStackView();
            viewInfo.SetSubType(((int)LocalType.download).ToString());
            viewInfo.SetHorizonalVersionData(-1, (int)BasicConstant.BasicPageType.COMPLETE, string.Empty, string.Empty, string.Empty, null);

            localBtn.SetNormal();
            downloadedBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryDisable");
            App.Notifier.SendNotification("LocalViewInitDownloadData");
            _focusIndex = 1;
            BFLocalDetail._forwarding = false;
        }

        void DownloadedBtnClick()
        {
            BFLocalDetail._forwarding = false;
            ViewInfo viewInfo = App.UIMgr.GetTopStackView();
            viewInfo.SetSubType(((int)LocalType.downloaded).ToString());
            viewInfo.SetHorizonalVersionData(-1, (int)BasicConstant.BasicPageType.COMPLETE, string.Empty, string.Empty, string.Empty, null);

            localBtn.SetNormal();
            downloadBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryDisable");
            App.Notifier.SendNotification("LocalViewInitDownloadedData");
            _focusIndex = 2;
            BFLocalDetail._forwarding = false;
        }

        public void FlyBtnClick()
        {
            DebugHelper.Log("xx,MainLocalLeftView,FlyBtnClick");
            ViewInfo viewInfo = App.UIMgr.GetTopStackView();
            viewInfo.SetSubType(((int)LocalType.fly).ToString());

            localBtn.SetNormal();
            downloadBtn.SetNormal();
            downloadedBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryEnable");
            RefshAction(false);
            // Sent with no payload, so the details action takes its null-payload branch;
            // _forwarding is left unchanged here.
            App.Notifier.SendNotification("LocalViewInitFlyData");
            _focusIndex = 3;
        }

        public IEnumerator InitLocalBtn(int focusIndex, int pageNumber)
        {
            _currentPage = pageNumber;
            _focusIndex = focusIndex;
            // Yielding once delays the click and selection to the next frame.
            yield return 0;
            // Indexes outside 0 to 3 do nothing beyond storing the fields.
            switch (_focusIndex)
            {
                case 0:
                    LocalBtnClick();
                    localBtn.SetSelectable();
                    break;
                case 1:
                    DownloadBtnClick();
                    downloadBtn.SetSelectable();
                    break;
                case 2:
                    DownloadedBtnClick();
                    downloadedBtn.SetSelectable();
                    break;
                case 3:
                    FlyBtnClick();
                    flyBtn.SetSelectable();
                    break;
            }
        }
       

    }
}
