/*
 * Shows a download control for one resource in one of four modes: normal shows the icon button,
 * downloading shows a progress fill and percentage text, open shows openBtn, and disable hides
 * everything. CheckDownloadType and CheckGameDownloadType ask Services.DownloadService for the
 * state and choose the mode. They also cache their arguments, so OnEnable can repeat the query
 * while resID is set. The downloading mode attaches the button to DownloadProgressSubject, which
 * then calls OnUpdate with progress keyed by resource id and OnFinish when a download completes;
 * OnFinish and OnDisable detach it. For game resources, SetInstallIcon also adjusts the children
 * of openBtn to match the game state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DorvaRo
{
    public class BFDownloadButton : BFSelectablePanel, IObserver
    {
        public BFImage fillImage;
        public DownloadBtnType downloadType;
        public BFButton openBtn;
        public BFButton normalBtn;
        public BFImage disableImage;
        public GameDownloadStateType gameDownloadType;
        private Image _normanBtnImage;
        public string resID = string.Empty;
        /// <summary>
        /// Remembered from SetDownloadType; it decides whether OnFinish ends in the disable mode or
        /// the open mode.
        /// </summary>
        private bool _isDisable;
        /// <summary>
        /// 7 marks a game resource; OnEnable then repeats CheckGameDownloadType instead of
        /// CheckDownloadType.
        /// </summary>
        private int _type;
        private string _title;
        private string _downloadURL;
        private string _packageName;
        private int _versionCode;
        private GameObject text;
        private GameObject icon;
        private GameObject iconOpen;
        private GameObject iconInstall;
        private GameObject tipText;
        private Transform installTextTrans;

        public void Awake()
        {
            base.Awake();
            // Children are found by name: normalBtn needs Text and BtnIcon, and openBtn needs
            // IconInstall and TipText, or the .gameObject access throws. InstallText may be
            // missing and is null-checked where it is used.
            text = normalBtn.transform.FindChild("Text").gameObject;
            text.GetComponent<Text>().raycastTarget = false;
            text.GetComponent<Text>().text = "0%";
            icon = normalBtn.transform.FindChild("BtnIcon").gameObject;

            
            iconInstall = openBtn.transform.FindChild("IconInstall").gameObject;
            tipText = openBtn.transform.FindChild("TipText").gameObject;
            installTextTrans = openBtn.transform.FindChild("InstallText");
            
        }

        public void SetNormalType()
        {
            normalBtn.gameObject.SetActive(true);

            if (_normanBtnImage == null)
            {
                _normanBtnImage = normalBtn.GetComponent<Image>();
            }
            // In normal mode the button image takes pointer raycasts again, undoing what
            // SetDownloadType turned off.
            _normanBtnImage.raycastTarget = true;

            openBtn.gameObject.SetActive(false);
            fillImage.gameObject.SetActive(false);
            disableImage.gameObject.SetActive(false);
            if (text == null)
            {
                text = normalBtn.transform.FindChild("Text").gameObject;
            }
            text.GetComponent<Text>().raycastTarget = false;
            text.SetActive(false);

            if (icon == null)
            {
                icon = normalBtn.transform.FindChild("BtnIcon").gameObject;
            }
            icon.SetActive(true);

            fillImage.fillAmount = 0;

            downloadType = DownloadBtnType.normal;
        }

        public void SetDownloadType(string rID, bool isDisable = false)
        {
            resID = rID;
            _isDisable = isDisable;

            normalBtn.gameObject.SetActive(true);

            if (_normanBtnImage == null)
            {
                _normanBtnImage = normalBtn.GetComponent<Image>();
            }

            // While downloading, the button image takes no pointer raycasts.
            _normanBtnImage.raycastTarget = false;

            openBtn.gameObject.SetActive(false);
            fillImage.gameObject.SetActive(true);
            disableImage.gameObject.SetActive(false);
            // From here DownloadProgressSubject calls OnUpdate and OnFinish on this button until
            // it is detached.
            DownloadProgressSubject.Instance.Attach(this);


            if (text == null)
            {
                text = normalBtn.transform.FindChild("Text").gameObject;
            }
            text.GetComponent<Text>().raycastTarget = false;
            text.gameObject.SetActive(true);

            if (icon == null)
            {
                icon = normalBtn.transform.FindChild("BtnIcon").gameObject;
            }
            icon.SetActive(false);
            // Progress restarts at an empty fill and 0% until the first OnUpdate arrives.
            ResetProgress(0);
            downloadType = DownloadBtnType.downloading;
        }

        public void SetOpenType()
        {
            normalBtn.gameObject.SetActive(false);
            openBtn.gameObject.SetActive(true);

            fillImage.gameObject.SetActive(false);
            disableImage.gameObject.SetActive(false);

            if (text == null)
            {
                text = normalBtn.transform.FindChild("Text").gameObject;
            }
            text.GetComponent<Text>().raycastTarget = false;
            text.gameObject.SetActive(false);

            downloadType = DownloadBtnType.open;
            // Clearing resID means OnEnable does not query the state again.
            resID = string.Empty;
        }

        public void OnEnable()
        {
            base.OnEnable();

            _normanBtnImage = normalBtn.GetComponent<Image>();

            // Only a button with a cached resource id refreshes itself; _type 7 picks the game
            // query with its package name and version code.
            if (resID != string.Empty)
            {
                if (_type == 7)
                {
                    CheckGameDownloadType(resID, _type, _title, _downloadURL, _packageName, _versionCode);
                }
                else
                {
                    CheckDownloadType(_type, resID, _title, _downloadURL);
                }
            }
        }

        //判断下载状态
        public void CheckDownloadType(int type, string id, string title, string downloadURL)
        {
            // Arguments are cached first so that OnEnable can repeat this query; a state not
            // listed in the switch leaves the mode unchanged.
            resID = id;
            _type = type;
            _title = title;
            _downloadURL = downloadURL;
            DownloadStateType state = Services.DownloadService.GetDownloadState(type, id, title, downloadURL);
            switch (state)
            {
                case DownloadStateType.Unload:
                    SetNormalType();
                    break;
                case DownloadStateType.Downloading:
                    SetDownloadType(id, false);
                    break;
                case DownloadStateType.Downloaded:
                    SetOpenType();
                    break;
            }
        }

        public GameDownloadStateType CheckGameDownloadType(string id, int type, string title, string downloadURL, string packageName, int versionCode)
        {
            // _type is forced to 7 whatever type is passed, so OnEnable routes back here; the
            // given type is still passed on to the service.
            _type = 7;
            resID = id;
            _title = title;
            _packageName = packageName;
            _versionCode = versionCode;
            // _downloadURL is stored so OnEnable can repeat this query.
            _downloadURL = downloadURL;
            // The id is not sent to the service; it only becomes resID, which is used to match
            // progress and finish events.
            GameDownloadStateType state = Services.DownloadService.GetGameDownloadState(type, title, downloadURL, packageName, versionCode);
            switch (state)
            {
                case GameDownloadStateType.Unload:
                    SetNormalType();
                    break;
                case GameDownloadStateType.Downloading:
                    SetDownloadType(id, false);
                    break;
                // All four of these states show openBtn; SetInstallIcon then decides which of its
                // icons is visible.
                case GameDownloadStateType.Install:
                case GameDownloadStateType.Unzip:
                case GameDownloadStateType.Play:
                case GameDownloadStateType.Update:
                    SetOpenType();
                    break;
            }
            // Stored and returned after the mode and icons have been updated.
            gameDownloadType = state;
            SetInstallIcon(state);
            return state;
        }

        public void OnDisable()
        {
            base.OnDisable();
            // Detached so that an inactive button gets no progress calls; OnEnable attaches it
            // again only if the re-query still finds the resource downloading.
            DownloadProgressSubject.Instance.Detach(this);
        }

        public void SetDisable()
        {
            downloadType = DownloadBtnType.disable;
            normalBtn.gameObject.SetActive(false);
            openBtn.gameObject.SetActive(false);
            fillImage.gameObject.SetActive(false);
            disableImage.gameObject.SetActive(false);
            if (text == null)
            {
                text = normalBtn.transform.FindChild("Text").gameObject;
            }
            text.gameObject.SetActive(false);
            resID = string.Empty;
        }

        public void OnUpdate(System.Object obj)
        {
            // obj must be a Dictionary of DownloadingData keyed by resource id, or the cast
            // throws; updates for other resources are ignored.
            Dictionary<string, DownloadingData> map = (Dictionary<string, DownloadingData>)obj;
            if (!map.ContainsKey(resID))
            {
                return;
            }
            
            ResetProgress(map[resID].download_progress);
        }
        private void ResetProgress(int progress)
        {
            // progress is a percentage: 50 gives fillAmount 0.5 and the text 50%. The text is
            // taken from the stored fillAmount, truncated to an int.
            fillImage.fillAmount = progress * 1.0f / 100;
            fillImage.SetAllDirty();
            text.GetComponent<Text>().text = ((int)(fillImage.fillAmount * 100f)).ToString() + "%";
        }

        public void OnFinish(object obj)
        {
            DownLoadCompletedData data = (DownLoadCompletedData)obj;
            // Only the completion whose res_id equals this button's resID is handled.
            if (resID == data.res_id)
            {
                DownloadProgressSubject.Instance.Detach(this);
                if (_isDisable)
                {
                    SetDisable();
                }else{
                    SetOpenType();
                }
                // For resource types 3, 4, 6 and 7, a RefreshDownloadBtn notification carries the
                // type and res_id as an int, or 0 when res_id is empty. A non-numeric res_id makes
                // int.Parse throw.
                if (data.type == 4 || data.type == 3 || data.type == 7 || data.type == 6)
                {
                    App.Notifier.SendNotification("RefreshDownloadBtn", new System.Object[] { data.type, string.IsNullOrEmpty(data.res_id) ? 0 : int.Parse(data.res_id) });
                }
                
            }
        }

        #region 按钮设置部分
        
        /// <summary>
        /// Puts openBtn back to its open look: install icon and install text hidden, open icon
        /// shown, and the button clickable.
        /// </summary>
        private void ResetInstallIcon()
        {
            iconOpen = openBtn.transform.FindChild("BtnIcon").gameObject;
            iconInstall = openBtn.transform.FindChild("IconInstall").gameObject;
            tipText = openBtn.transform.FindChild("TipText").gameObject;
            iconInstall.gameObject.SetActive(false);
            installTextTrans = openBtn.transform.FindChild("InstallText");
            if (installTextTrans != null)
                installTextTrans.gameObject.SetActive(false);
            iconOpen.gameObject.SetActive(true);
            openBtn.Clickable = true;
        }

        //设置游戏状态的图标
        private void SetInstallIcon(GameDownloadStateType gameDownloadStateType)
        {
            // Children are looked up again on every call rather than reusing the fields set in
            // Awake.
            iconOpen = openBtn.transform.FindChild("BtnIcon").gameObject;
            iconInstall = openBtn.transform.FindChild("IconInstall").gameObject;
            tipText = openBtn.transform.FindChild("TipText").gameObject;
            installTextTrans = openBtn.transform.FindChild("InstallText");
            // Unzip and Install show only the InstallText child; Clickable is left as it was.
            if (gameDownloadStateType == GameDownloadStateType.Unzip
                || gameDownloadStateType == GameDownloadStateType.Install
                )
            {
                iconInstall.gameObject.SetActive(false);
                if (installTextTrans != null)
                {
                    installTextTrans.gameObject.SetActive(false);
                    // Turning the child off and on makes Unity run its OnDisable and OnEnable
                    // again, even when it was already active.
                    installTextTrans.gameObject.SetActive(true);
                }
                iconOpen.gameObject.SetActive(false);

                #region 解决设计图上安装图标丢失问题
                // Empty, non-null actions replace any earlier focus handlers; the other branch
                // resets them to null.
                openBtn.getFocus = () => { };
                openBtn.lostFocus = () => { };
                #endregion
            }
            else
            {
                iconInstall.gameObject.SetActive(false);
                if (installTextTrans != null)
                {
                    installTextTrans.gameObject.SetActive(false);
                }
                iconOpen.gameObject.SetActive(true);
                openBtn.Clickable = true;
                openBtn.getFocus = null;
                openBtn.lostFocus = null;
            }
        }
        #endregion
    }
}
