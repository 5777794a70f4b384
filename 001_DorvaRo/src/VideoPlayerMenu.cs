/*
 * Menu button that owns a set of sub-items and keeps exactly one of them highlighted. Awake
 * collects sub-items from the panel items, and AddSubItem can add more. Each sub-item's click
 * callback is wired to SetSubMenuSelect, which highlights the chosen item, resets the others, and
 * passes its event key to m_actCallback. Select and Deselect only record the hover intent; a
 * coroutine applies it after m_delayHover seconds, and only if it still differs from the current
 * selection state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class VideoPlayerMenu : BFButton
{
    public Action<string> m_actCallback;
    /// <summary>
    /// White at alpha 150 of 255; the title takes this colour when deselected.
    /// </summary>
    private static Color origColor = new Color32(255, 255, 255, 150);
    public GameObject m_focusObj;
    public Image m_focusImg;
    public Text m_title;
    [HideInInspector]
    private List<MenuSubItem> m_subItems = new List<MenuSubItem>();

    public float m_delayHover = 0;

    public bool m_hoverSelect;


    public override void Awake()
    {
        // Skips setup once _isStart is true, so sub-items are not collected twice.
        if (_isStart) return;
        base.Awake();

        // Requires a child named exactly "menuText"; without it, m_title keeps its inspector
        // value.
        GameObject textObj = Util.GetObjectExactMatch(gameObject, "menuText");
        if (textObj != null)
        {
            m_title = textObj.GetComponent<Text>();
        }
        // Only items that carry a MenuSubItem component become sub-items.
        foreach (BFSelectablePanel itr in items)
        {
            MenuSubItem sub = itr.GetComponent<MenuSubItem>();
            if (sub != null)
            {
                m_subItems.Add(sub);
                InitSubItem(sub);
            }
        }
    }

    public void AddSubItem(MenuSubItem item)
    {
        // A null item is ignored. There is no duplicate check, so adding the same item twice lists
        // it twice.
        if (item != null)
        {
            m_subItems.Add(item);
            InitSubItem(item);
        }
    }

    public void AddSubItem(List<MenuSubItem> subItems)
    {
        foreach (MenuSubItem item in subItems)
        {
            AddSubItem(item);
        }
    }

    private void InitSubItem(MenuSubItem item)
    {
        // A click on the sub-item selects it by its event key through the string overload.
        item.m_clickCallback = SetSubMenuSelect;
        item.parentPanel = this;
    }

    public void SetSubMenuSelect(string eventKey)
    {
        for (int i = 0; i < m_subItems.Count; i++)
        {
            MenuSubItem item = m_subItems[i];
            if (item == null)
            {
                continue;
            }
            // The first sub-item with a matching key wins. With no match, nothing changes and the
            // callback is not called.
            if (item.m_eventKey.Equals(eventKey))
            {
                SetSubMenuSelect(item);
                break;
            }
        }
    }

    /// <summary>
    /// Selects the given sub menu item.
    /// </summary>
    /// <param name="item">Item.</param>
    public void SetSubMenuSelect(MenuSubItem item)
    {
        for (int i = 0; i < m_subItems.Count; i++)
        {
            MenuSubItem subItem = m_subItems[i];
            if (subItem == null)
            {
                continue;
            }
            // If the item is not in the list, every sub-item is reset to normal, but the callback
            // still fires with its key.
            if (subItem == item)
            {
                subItem.SetSelectable();
            }
            else
            {
                subItem.SetNormal();
            }
        }
        if (m_actCallback != null)
        {
            m_actCallback(item.m_eventKey);
        }
    }

    protected override void Select()
    {
        m_hoverSelect = true;
        // Hovering in and out within the delay has no effect: both coroutines then find
        // m_hoverSelect false and isSelected false, so neither changes anything.
        Coroutines.Run(DelayHover());
    }

    protected override void Deselect()
    {
        m_hoverSelect = false;
        Coroutines.Run(DelayHover());

    }

    private IEnumerator DelayHover()
    {
        yield return new WaitForSeconds(m_delayHover);
        // Compares the latest intent with the actual state, so an intent that was reversed during
        // the wait is dropped.
        if (m_hoverSelect != isSelected)
        {
            if (m_hoverSelect)
            {
                base.Select();
                if (m_title != null)
                {
                    m_title.color = Color.white;
                }
                if (m_focusImg != null)
                {
                    m_focusImg.color = Color.white;
                }
            }
            else
            {
                base.Deselect();
                if (m_title != null)
                {
                    m_title.color = origColor;
                }
                if (m_focusImg != null)
                {
                    m_focusImg.color = Color.white;
                }
            }
        }
    }
}
