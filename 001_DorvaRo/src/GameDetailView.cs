/*
 * Fills a game detail page from a DetailAppPageVO and wires its buttons. SetContent sets the text
 * labels, builds the play mode text and shows the screenshots, each with a click handler that
 * opens a picture popup. It then asks BFDownloadButton for the game's download state. The download
 * button starts a download, and the open button either starts the installed app or asks for
 * installation. The item is kept so that Refresh can later recheck the download state and rewire
 * the install and open buttons for the same game. GameOperatorModel holds the play mode codes that
 * SetContent compares against.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using DorvaRo;
using static Services;


/// <summary>
/// Play mode codes as they appear in data.play_mode; code "2" has no constant here and is shown
/// with the unknown label.
/// </summary>
public class GameOperatorModel
{
    public const string SingleShoubing = "0";
    public const string DoubleShoubing = "1";
    public const string HeadControl = "3";
    public const string TouchControl = "4";
    public const string GestureControl = "5";
}

public class GameDetailView : BaseView
{
    public const int maxTextNum = 10;
    /// <summary>
    /// Set by SetContent and read by Refresh, so SetContent must run before Refresh.
    /// </summary>
    DetailAppPageVO _vo;

    public override void ViewBind()
    {
        RegisterAction(typeof(GameDetailViewAction).Name);
    }

    public void SetContent(DetailAppPageVO vo)
    {
        _vo = vo;
        Debug.LogError("SetContentSetContentSetContentSetContent");
        SetLabel(gameObject, "TitleText", vo.data.title);
        SetLabel(gameObject, "DetailText", UtilsTools.FormatStringByMaxNum(vo.data.desc, GlobalConstData.MaxTextNum));

        SetLabel(gameObject, "EvaluationCountText", vo.data.score_count + "条评价");
        // Convert.ToInt32 throws on a non-numeric download_count; for example "1200" puts 1200
        // into the label.
        SetLabel(gameObject, "DownloadCountText", string.Format("下载：{0:D}次", Convert.ToInt32(vo.data.download_count)));

        SetLabel(gameObject, "SizeText", vo.data.size);

        string type = string.Empty;
        if (vo.data.play_mode != null)
        {
            // Joins one label per mode with " , "; for example play_mode {"0","3"} gives the
            // single-controller label, then " , ", then the head-control label.
            for (int i = 0; i < vo.data.play_mode.Length; i++)
            {
                string t = vo.data.play_mode[i];
                if (i > 0)
                {
                    type += " , ";
                }
                if (t == GameOperatorModel.SingleShoubing)
                {
                    type = type + "单手柄";
                }
                else if (t == GameOperatorModel.DoubleShoubing)
                {
                    type = type + "双手柄";
                }
                else if (t == GameOperatorModel.HeadControl)
                {
                    type = type + "头控";
                }
                else if (t == GameOperatorModel.TouchControl)
                {
                    type = type + "触控";
                }
                else if (t == GameOperatorModel.GestureControl)
                {
                    type = type + "手势";
                }
                else {
                    type = type + "未知";
                }
            }
        }

        string from = string.Empty;
        // A null or empty source is shown with a fallback label.
        if (string.IsNullOrEmpty(vo.data.source))
        {
            from = "未知";
        }
        else {
            from = vo.data.source;
        }
        // The type line is the mode text, the source and the type name, separated by four spaces.
        SetLabel(gameObject, "TypeText", string.Format("{0}    {1}    {2}", type, from,vo.data.typename));
        GameObject item = GetChild("TextureList");
        // An empty bigimages array hides the whole screenshot list.
        if (vo.data.bigimages.Length > 0)
        {
            item.SetActive(true);
            UnityEngine.UI.RawImage[] gos = GetChild("TextureList").GetComponentsInChildren<UnityEngine.UI.RawImage>();
            // Every slot is hidden first so that slots left from an earlier item stay hidden when
            // this item has fewer images.
            foreach (var go in gos) {
                go.gameObject.SetActive(false);
            }
            for (int i = 0; i < vo.data.bigimages.Length; i++)
            {
                // Images beyond the number of RawImage slots are dropped; for example 5 images and
                // 3 slots show the first 3.
                if (i >= gos.Length)
                {
                    break;
                }
                else {
                    gos[i].gameObject.SetActive(true);
                }
                AddTexture("ContentItem" + i, gos[i].gameObject, vo.data.bigimages[i]);
                // A per-iteration copy of i, so each click handler sends its own position rather
                // than the loop's final value.
                int index = i;
                gos[i].GetComponent<BFButton>().onClick = () =>
                {
                    // The popup gets a new list of all screenshots and the index of the clicked
                    // one.
                    App.Notifier.SendNotification("TopicPop", new System.Collections.Generic.List<string>(vo.data.bigimages), index);
                };
               
            }
        }
        else
        {
            item.SetActive(false);
        }

        AddTexture("SmallIcon", gameObject, vo.data.icon_url);

        GameObject moreInfoBtn = GetChild("MoveInfoBtn", gameObject);
        // A description shorter than 88 characters hides the more-info button; from 88 characters
        // on, the button opens the full text in a popup.
        if (vo.data.desc.Length < 88)
        {
            moreInfoBtn.SetActive(false);
        }
        else
        {
            moreInfoBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", gameObject, () =>
            {
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", vo.data.title, vo.data.desc);
            });
        }

        GameObject DownloadBtn = GetChild("DownloadController", gameObject);
        GameObject InfoText = GetChild("DownloadInfoText", gameObject);
        BFDownloadButton bfDownloadBtn = DownloadBtn.GetComponent<BFDownloadButton>();
        // versioncode and type must parse as integers, or int.Parse throws before any button is
        // wired.
        int versionCode = int.Parse( vo.data.versioncode);
        var gameDownType = bfDownloadBtn.CheckGameDownloadType(vo.data.res_id, int.Parse(vo.data.type), vo.data.title, vo.data.download_url, vo.data.package_name, versionCode);
        if (gameDownType.Equals(GameDownloadStateType.Install) || (gameDownType.Equals(GameDownloadStateType.Unzip)))
        {
            InfoText.SetActive(false);
        }
        else {
            InfoText.SetActive(false);
        }
        // A tap while offline goes to the network-error notification. Otherwise the page data is
        // copied into a DownloadData, the download starts, and the button is updated for this
        // res_id.
        bfDownloadBtn.normalBtn.onClick = () =>
        {
            if (!PublicService.IsNetWorkReachable())
            {
                App.Notifier.SendNotification("OpenNetErrorViewAction");
            }
            else
            {
                DownloadData data = new DownloadData();
                data.download_url = vo.data.download_url;
                data.duration = 0;
                data.icon_url = vo.data.icon_url;
                data.res_id = vo.data.res_id;
                data.size = vo.data.size;
                data.title = vo.data.title;
                data.type = int.Parse(vo.data.type);
                data.package_name = vo.data.package_name;
                data.versioncode = vo.data.versioncode;
                DownloadService.StartDownload(data);
                bfDownloadBtn.SetDownloadType( vo.data.res_id, false);
            }
        };
        bfDownloadBtn.openBtn.onClick = () =>
        {
            // Android only: starts the app when the button is in the Play state and the package is
            // installed, and opens the install confirmation in the Install state; any other state
            // does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Play && GameService.GetApplicationInstalledByPackageName(vo.data.package_name))
                {
                    App.Notifier.SendNotification("StartApp", vo.data.package_name);
                }
                else if(bfDownloadBtn.gameDownloadType == GameDownloadStateType.Install)
                {
                    App.Notifier.SendNotification("OpenInstallConfirmView", vo.data.res_id, vo.data.type, vo.data.title);
                }
                
            }
        };
        AddTexture("BigDetailIcon", gameObject, vo.data.background_url);
    }

    /// <summary>
    /// 刷新下载按钮
    /// </summary>
    /// <param name="id"></param>
    public void Refresh(int id)
    {
        DebugHelper.Log("_vo.data.res_id" + _vo.data.res_id + "id" + id);
        GameObject DownloadBtn = GetChild("DownloadController", gameObject);
        BFDownloadButton bfDownloadBtn = DownloadBtn.GetComponent<BFDownloadButton>();
        GameObject InfoText = GetChild("DownloadInfoText", gameObject);

        // Rechecks the state for the stored item; in the Install or Unzip state the InstallBtn
        // child opens the install confirmation.
        int versionCode = int.Parse(_vo.data.versioncode);
        var gameDownType = bfDownloadBtn.CheckGameDownloadType(_vo.data.res_id, int.Parse(_vo.data.type), _vo.data.title, _vo.data.download_url, _vo.data.package_name, versionCode);
        if (gameDownType.Equals(GameDownloadStateType.Install) || (gameDownType.Equals(GameDownloadStateType.Unzip)))
        {
            InfoText.SetActive(false);
            SetBtnClickMethod("InstallBtn", DownloadBtn, () =>
            {
                App.Notifier.SendNotification("OpenInstallConfirmView", _vo.data.res_id, _vo.data.type, _vo.data.title);
            });
        }
        else
        {
            InfoText.SetActive(false);
        }

        // Rewired from _vo with the same rules as the open button in SetContent.
        bfDownloadBtn.openBtn.onClick = () =>
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Play && GameService.GetApplicationInstalledByPackageName(_vo.data.package_name))
                {
                    App.Notifier.SendNotification("StartApp", _vo.data.package_name);
                }
                else if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Install)
                {
                    App.Notifier.SendNotification("OpenInstallConfirmView", _vo.data.res_id, _vo.data.type, _vo.data.title);
                }
            }
        };

    }


}
