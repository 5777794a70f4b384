/*
 * A right side menu whose Start collects its BFButton children once. It binds the ninth and tenth
 * slots to open the user information and skin views, and gives SideViewAnimation an item count of
 * one.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using DorvaRo;
using UnityEngine;
using UnityEngine.UI;


namespace DorvaRo
{
  public class RecommandRightView : BaseView
  {
    #region members

    private List<BFButton> _contentItems = new List<BFButton>();

    #endregion

    private SideViewAnimation _sideViewAnimation;
    private BFSelectablePanel _bfPanel;
    public Transform Shurufa;

    #region methods

    public override void ViewBind()
    {
      base.ViewBind();

      RegisterAction(typeof (RecommandRightViewAction).Name);
    }

    public override void OnCloseAnimStart()
    {
      base.OnCloseAnimStart();
      // Needs Start to have run, since that is where _sideViewAnimation is set.
      _sideViewAnimation.SetDisable();
    }
    
    private bool _isStart;
    private void Start()
    {
      if (_isStart)
        return;
      _isStart = true;
      foreach (Transform item in transform)
      {
        var btn = item.GetComponent<BFButton>();
        if (btn != null)
        {
          _contentItems.Add(btn);
        }
        if (item.name == "background")
        {
          _bfPanel = item.GetComponent<BFSelectablePanel>();
        }
      }
      _sideViewAnimation = GetComponent<SideViewAnimation>();
      // There must be at least ten BFButton children; indexes 8 and 9 are fixed to these two
      // views.
      _contentItems[9].onClick = ()=>{ App.Notifier.SendNotification("OpenSkinPeelerView"); };
      _contentItems[8].onClick = ()=>{ App.Notifier.SendNotification("OpenUserInformationView"); };
      _sideViewAnimation.SetAvalableItemCount(1);
    }

    #endregion
  }
}
