/*
 * A popup that pages through a list of topic images one at a time, with left and right arrows and
 * a close button. TopicPop carries the url list and the starting index; the action opens the popup
 * and calls SetContents. The click handlers capture the index parameter and change it. Each click
 * therefore moves on from where the last one stopped, and the arrows are shown or hidden at the
 * ends.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

/*

          TopicPopViewAction

          TopicPopView

*/

public class TopicPopView : BaseView
{
    public TopicPopView() { }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(TopicPopViewAction).Name);
    }

    public void SetContents(List<string> urlList, int index)
    {
        // Precondition: index is a valid position in urlList.
        AddTexture("BigDetailIcon", gameObject, urlList[index]);
        var leftBtn = GetChild("LeftBtn", gameObject);
        var rightBtn = GetChild("RightBtn", gameObject);

        // Both arrows are shown first, then hidden at the ends.
        CheckIsActive(leftBtn);
        CheckIsActive(rightBtn);

        // With a single image both arrows are hidden.
        if (index == 0)
        {
            leftBtn.SetActive(false);
        }
        if (index == urlList.Count - 1)
        {
            rightBtn.SetActive(false);
        }

        // Example with 3 urls starting at 0: right shows image 1 and brings back the left arrow,
        // and right again shows image 2 and hides the right arrow.
        SetBtnClickMethod("LeftBtn", gameObject, () =>
        {
            if (index > 0)
            {
                index--;
                AddTexture("BigDetailIcon", gameObject, urlList[index]);
                CheckIsActive(rightBtn);
                if (index == 0)
                {
                    leftBtn.SetActive(false);
                }
            }
        });

        SetBtnClickMethod("RightBtn", gameObject, () =>
        {
            if (index < urlList.Count - 1)
            {
                index++;
                AddTexture("BigDetailIcon", gameObject, urlList[index]);
                CheckIsActive(leftBtn);
                if (index == urlList.Count - 1)
                {
                    rightBtn.SetActive(false);
                }
            }
        });

        SetBtnClickMethod("CloseBtn", gameObject, () =>
        {
             App.UIMgr.ClosePopup();
        });
    }

    /// <summary>
    /// Shows obj only if it is hidden.
    /// </summary>
    private void CheckIsActive(GameObject obj)
    {
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }
}


public class TopicPopViewAction : BaseViewAction
{
    private TopicPopView _view;

    public TopicPopViewAction() { }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case CONSTANT.TopicPop:
                {
                    App.UIMgr.OpenPopup("TopicPopView");
                    if (_view == null)
                    {
                        _view = (TopicPopView)ViewComponent;
                    }

                    // Data holds the url list first and the starting index as a boxed int.
                    _view.SetContents(((object[])notification.Data)[0] as List<string>, (int)((object[])notification.Data)[1]);
                }

                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            CONSTANT.TopicPop,

        };
    }
}
