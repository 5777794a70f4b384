/*
 * A left side menu that fills its BFButton children from nav entries. Start collects the slots
 * once, hides each slot's image, icon and text, and deactivates children from the ninth on.
 * SetItemContent first hides every slot and tells SideViewAnimation how many entries there are. It
 * then sets each slot's picture, label and click action by entry type, and activates only the
 * first four. OnCloseAnimStart and OnDisable turn the animation and the slot contents off again.
 */
#region using

#endregion

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using DorvaRo;
using UnityEngine;
using Object = System.Object;
using UnityEngine.UI;

namespace DorvaRo
{
  public class RecommandLeftView : BaseView
  {
    #region members

    private readonly List<BFButton> _contentItems = new List<BFButton>();
    public RectTransform back;
    private SideViewAnimation _sideViewAnimation;
    private BFSelectablePanel _bfPanel;
    private int _itemCount;

    #endregion

    #region methods

    public override void ViewBind()
    {
      base.ViewBind();
      RegisterAction(typeof (RecommandLeftViewAction).Name);
    }

    public override void OnCloseAnimStart()
    {
      base.OnCloseAnimStart();
      _sideViewAnimation.SetDisable();
    }
    
    private bool _isStart;
    
    private void Start()
    {
      if (_isStart)
        return;
      _isStart = true;
      
      // index counts every child, not only buttons, so index > 8 means the ninth child onward.
      int index = 1;
      foreach (Transform item in transform)
      {
        var btn = item.GetComponent<BFButton>();
        if (btn != null)
        {
          _contentItems.Add(btn);
          SetLeftItemActiveState(false, btn.gameObject);
          if (index > 8)
          {
            btn.gameObject.SetActive(false);
          }
        }
        // Kept for the child named "background".
        if (item.name == "background")
        {
          _bfPanel = item.GetComponent<BFSelectablePanel>();
        }
        index++;
      }
      _sideViewAnimation = GetComponent<SideViewAnimation>();
    }

    public void SetLeftItemActiveState(bool isActive , GameObject obj)
    {
      // Each slot needs "RawImage", "icon" and "Text" children of these component types.
      var raw = GetChildWight<RawImage>("RawImage", obj);
      raw.enabled = isActive;
      var icon = GetChildWight<Image>("icon", obj);
      icon.enabled = isActive;
      var text = GetChildWight<Text>("Text", obj);
      text.enabled = isActive;
    }

    public void OnDisable()
    {
      for (int i = 0; i < _contentItems.Count; i++)
      {
        SetLeftItemActiveState(false, _contentItems[i].gameObject);
      }
    }

    public void SetItemContent(CommonNavLeftData[] datas )
    {
      Start();
      // All slots start hidden, so a null input leaves the menu empty without changing the
      // animation's item count.
      for (int i = 0; i < _contentItems.Count; i++)
      {
        _contentItems[i].gameObject.SetActive(false);
      }
      if (datas == null)
      { 
        return;
      }
      _itemCount = datas.Length;
      _sideViewAnimation.SetAvalableItemCount(_itemCount);
      for (int i = 0; i < _itemCount; i++)
      {
        var itemData = datas[i];
        // Slots are indexed directly, so more entries than slots throws.
        var theButton = _contentItems[i];
        SetLeftItemActiveState(true, _contentItems[i].gameObject);
        GameObject icon = GetChild("icon", theButton.gameObject);
        BFImageConfig config = icon.GetComponent<BFImageConfig>();
        GameObject picElement = GetChild("RawImage", theButton.gameObject);
        // With an icon URL, the raw image stays disabled until its texture loads; otherwise the
        // local icon shows and the raw image hides.
        if (!string.IsNullOrEmpty(itemData.icon))
        {
          icon.SetActive(false);
          var bfRawImage = picElement.GetComponent<BFRawImage>();
          bfRawImage.enabled = false;
          if (!picElement.activeSelf) picElement.SetActive(true);
          AddTexture("RawImage", theButton.gameObject, itemData.icon,
            (tex) => { bfRawImage.enabled = true; });
        }
        else
        {
          if (String.IsNullOrEmpty(itemData.bg))
          {
            config.imageName = "necessary";
          }
          if (picElement.activeSelf) picElement.SetActive(false);
          icon.SetActive(true);
        }
        // Entries from index 4 on are bound but left inactive here.
        if (i < 4)
        {
          theButton.gameObject.SetActive(true);
        }
        
        theButton.Data = itemData;
        // type must parse as an int. Type 8 opens details, 10 or 11 the list view, 9 the home
        // video view, and -1 depends on subtype; other types get no click action here.
        int type = Int32.Parse(itemData.type);
        if (type == 8)
        {
          SetBtnClickMethod(theButton.gameObject, "DetailViewCenterProcess",itemData);
        }
        else if( type == -1)
        {
          int subtype = Int32.Parse(itemData.subtype);
          if (subtype == 22)
          {
            // Subtype 22 gets a click action only when url.contents names an installed package,
            // which it then starts.
            if (!string.IsNullOrEmpty(itemData.url.contents) && Services.GameService.GetApplicationInstalledByPackageName(itemData.url.contents))
            {
              SetBtnClickMethod(theButton.gameObject, () =>
              {
                App.Notifier.SendNotification("StartApp", itemData.url.contents);
              });   
            }
          }else if (subtype == 2)
          {
            SetBtnClickMethod(theButton.gameObject, () => {
              App.Notifier.SendNotification("OpenUserInformationView");
            });
          }
        }else if (type == 11 || type == 10)
        {
          SetBtnClickMethod(theButton.gameObject, "OpenListView",itemData);
        }else if (type == 9)
        {
          SetBtnClickMethod(theButton.gameObject, "OpenHomeVideoView",itemData);
        }
        
        SetLabel(_contentItems[i].gameObject, "Text", itemData.title);
      }

      // Hides slots past the entry count, again after the loop.
      for (int i = datas.Length ;i < _contentItems.Count; i++)
      {
        _contentItems[i].gameObject.SetActive(false);
      }
    }
    #endregion
  }
}
