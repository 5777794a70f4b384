/*
 * About page popup. On open it fills the version and channel labels. On close it notifies
 * listeners, refreshes focus if AboutDetailViewAction set the button flag, and brightens the
 * graphics. A lost-focus hook on the serialized panel asks for a focus refresh when the focused
 * node is not one of this view's panels.
 */
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using System.Linq;

namespace DorvaRo
{
public class AboutDetailView : BaseView
{
    [SerializeField]
    private BFSelectablePanel selectablePanel;

	private BFSelectablePanel[] bfSelectablePanel;

	private void Awake() {
		bfSelectablePanel=gameObject.GetComponentsInChildren<BFSelectablePanel>();

		selectablePanel.lostFocus = delegate () {
			// Panels are matched by GameObject name, so a node anywhere that shares a child
			// panel's name counts as inside.
			if (CenterCross.Instance.CurrentNode==null || !bfSelectablePanel.Any(p=>p.name==CenterCross.Instance.CurrentNode.name)) {
				App.Notifier.SendNotification(NotificationKey.FreshFocus);
			}
		};
	}

    #region implemented abstract members of BaseView

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(AboutDetailViewAction).Name);
    }


    public override void OnOpen()
    {
        //设置版本号
        SetVersionText();
        SetChannelText();
        base.OnOpen();
        
    }
    private void SetVersionText()
    {
        int mcuVersion = Services.FirewareService.GetFirewareVersion(FirewareType.MCU);
        int bleVersion = Services.FirewareService.GetFirewareVersion(FirewareType.BLE);
        // If either query returns -1, the label is blanked rather than showing half a version.
        if (mcuVersion == -1 || bleVersion == -1)
        {
            SetLabel(gameObject, "VersionText", string.Empty);
        }
        else
        {
            SetLabel(gameObject, "VersionText", string.Format("魔镜5固件版本：MCU（{0:D}）BLE（{1:D}）", mcuVersion, bleVersion));
        }
    }

    private void SetChannelText()
    {
        // The label reads APK version code followed by the channel code in brackets.
        SetLabel(gameObject, "ChannelText", Services.PublicService.GetAPKVersionCode() + "(" + Services.PublicService.GetChannelCode() + ")");
    }

    public override void OnClose()
    {
        base.OnClose();

		App.Notifier.SendNotification(NotificationKey.CloseAboutDetailViewOther);
		// The flag is cleared after use, so a later close that did not come through the action
		// does not refresh focus.
		if (_isFromButton) {
			App.Notifier.SendNotification(NotificationKey.FreshFocus);
			SetIsFromButton (false);
		}
		GraphicController.instance.TurnBright ();
    }

    #endregion

	private bool _isFromButton;
	public void SetIsFromButton(bool isTrue){
		_isFromButton = isTrue;
	}
}
}
