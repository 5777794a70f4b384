/*
 * Cascading menu built from a tree of GroupMenuData nodes. A node with a click callback is a leaf,
 * and one without is a group whose children open in the next row. GroupMenuPanel keeps one
 * GroupMenuRow per tree level and pools GroupMenu buttons cloned from templates, rebinding them to
 * data nodes as rows refill. Focusing a group fills the row for its children, and clicking a leaf
 * moves the single selection and passes the leaf's m_obj to its callback. SetNumericMenu builds
 * such a tree for the numbers 1 to size, grouped by powers of ten.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CurvedUI;
using DorvaRo;

public class GroupMenu : BFButton
{
    public Text m_label;
    /// <summary>
    /// Set by GroupMenuPanel to the row holding this group's children; Select shows it and Deselect
    /// hides it.
    /// </summary>
    [HideInInspector]
    public Transform m_subMargin;
    public Color OrigColor;

    CurvedUIVertexEffect m_cure;
    public GroupMenuData m_data;

    /// <summary>
    /// Groups become non-clickable buttons that highlight on hover and use their selectableImage as
    /// margin. Leaves stay clickable, start in the state given by m_selected, and have no margin.
    /// </summary>
    public virtual void SetData(GroupMenuData data)
    {
        m_data = data;
        if(m_label != null)
        {
            m_label.text = data.m_value;
            UpdateSelectColor();
            // The effect lookup is cached after the first call; SetDirty lets the curved text
            // rebuild for the new label.
            if(m_cure == null)
                m_cure = m_label.transform.GetComponent<CurvedUIVertexEffect>();
            if(m_cure != null)
                m_cure.SetDirty();
        }

        if(data.m_clickCallback == null)
        {
            Clickable = false;
            isSelectableAfterHover = true;
            isSelectableAfterClick = false;
            margin = this.selectableImage.transform;
        }
        else
        {
            Clickable = true;
            isSelectableAfterHover = false;
            if(data.m_selected)
                this.SetSelectable();
            else
                this.SetNormal();

            isSelectableAfterClick = true;
            margin = null;
        }
    }

    protected override void Select()
    {
        base.Select();
        if(m_subMargin != null)
        {
            m_subMargin.gameObject.SetActive(true);
        }
    }

    protected override void Deselect()
    {
        base.Deselect();
        if (m_subMargin != null)
        {
            m_subMargin.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Needs m_data and m_label set, as SetData ensures before calling it.
    /// </summary>
    public void UpdateSelectColor()
    {
        if (m_data.m_selected)
            m_label.color = Color.white;
        else
            m_label.color = OrigColor;
    }
}

public class GroupMenuData
{
    public GroupMenuData(string text)
    {
        // -1 marks the level as not yet computed.
        m_menuLevel = -1;
        m_menu = null;
        m_value = text;
        m_selected = false;
        m_child = new List<GroupMenuData>();
    }

    public void SetMenu(GroupMenu menu)
    {
        m_menu = menu;
        if (m_menu != null)
        {
            m_menu.SetData(this);
        }
    }

    public void SetSelect(bool select)
    {
        m_selected = select;
        // m_selected always changes, but the button is restyled only for a leaf that is bound to
        // one.
        if (m_menu != null && m_clickCallback != null)
        {
            if (select)
                m_menu.SetSelectable();
            else
                m_menu.SetNormal();
            m_menu.UpdateSelectColor();
        }
    }

    /// <summary>
    /// Counts ancestors and caches the count on the first call: the root is 0, its children are 1,
    /// and their children are 2.
    /// </summary>
    public int GetMenuLevel()
    {
        if (m_menuLevel >= 0)
            return m_menuLevel;

        m_menuLevel = 0;
        var node = this;
        while (node.m_parent != null)
        {
            node = node.m_parent;
            m_menuLevel++;
        }
        return m_menuLevel;
    }

    public void AddChild(GroupMenuData child)
    {
        m_child.Add(child);
        child.m_parent = this;
    }

    /// <summary>
    /// Recursively empties the subtree and unbinds buttons; values, payloads and callbacks are
    /// kept.
    /// </summary>
    public void Clear()
    {
        if (m_child != null)
        {
            foreach (var child in m_child)
            {
                child.Clear();
            }
            m_child.Clear();
        }

        m_menu = null;
    }

    public string m_value;
    public List<GroupMenuData> m_child;
    public GroupMenuData m_parent;
    public GroupMenu m_menu { get;protected set; }
    public object m_obj;
    public System.Action<object> m_clickCallback;
    private int m_menuLevel;
    public bool m_selected { get; protected set; }
}

public class GroupMenuPanel : BFSelectablePanel
{
    public GroupMenu m_menuTemplate;
    public GroupMenuRow m_rowTemplate;

    private GroupMenuData m_data;
    private List<GroupMenuRow> m_row;
    private Transform m_tf;
    private GroupMenuData m_selectData;
    private object m_selectDataObj;


    /// <summary>
    /// Clear destroys the old rows and empties the old tree before the new one is shown. The root
    /// has no button of its own, and its children fill row 0.
    /// </summary>
    public void SetData(GroupMenuData data)
    {
        Clear();
        m_tf = transform;
        m_data = data;
        m_row = new List<GroupMenuRow>();
        var menu = GetMenuRow(m_data, 0);
        menu.gameObject.SetActive(true);
    }

    /// <summary>
    /// Row n shows the children of a node at level n. A missing row is instantiated and appended,
    /// which places it at index n when rows are requested in level order.
    /// </summary>
    private GroupMenuRow GetMenuRow(GroupMenuData data, int rowIndex)
    {
        if (rowIndex < 0)
            return null;
        GroupMenuRow row = null;
        if (rowIndex >= m_row.Count || m_row[rowIndex] == null)
        {
            row = GameObject.Instantiate(m_rowTemplate);
            row.name = "row" + rowIndex;
            row.transform.SetParent(m_tf, false);
            m_row.Add(row);
        }
        else
        {
            row = m_row[rowIndex];
        }

        for (int i = 0; i < data.m_child.Count; ++i)
        {
            GroupMenu mu;
            // New buttons join the row's pool with handlers that capture that button; existing
            // ones are reused and rebound.
            if (i >= row.m_menu.Count)
            {
                mu = GameObject.Instantiate(m_menuTemplate);
                mu.name = row.name + "_" + i;
                mu.transform.SetParent(row.transform, false);
                row.m_menu.Add(mu);
                mu.getFocus = () =>
                    {
                        OnMenuFocus(mu);
                    };
                mu.onClick = () =>
                    {
                        OnMenuClick(mu);
                    };
                mu.ClickAgain = false;
            }
            else
            {
                mu = row.m_menu[i];
            }
            mu.gameObject.SetActive(true);

            data.m_child[i].SetMenu(mu);
        }
        // Pooled buttons beyond the child count are hidden, not destroyed.
        for (int i = data.m_child.Count; i < row.m_menu.Count; ++i)
        {
            row.m_menu[i].gameObject.SetActive(false);
        }
        return row;
    }

    public void OnMenuFocus(GroupMenu menu)
    {
        if (menu.m_data.m_clickCallback == null)
        {
            // Only groups expand. A level 1 group fills the row at index 1, and that row and its
            // buttons get the focused button as parentPanel.
            var newRow = GetMenuRow(menu.m_data, menu.m_data.GetMenuLevel());
            newRow.gameObject.SetActive(true);
            menu.m_subMargin = newRow.transform;
            newRow.parentPanel = menu;
            m_row[menu.m_data.GetMenuLevel()].parentPanel = menu;
            foreach (var m in newRow.m_menu)
            {
                m.parentPanel = menu;
            }
        }
    }

    public void OnMenuClick(GroupMenu menu)
    {
        if (menu.m_data.m_clickCallback != null)
        {
            // Single selection: the previous leaf is unselected before the new one is selected and
            // its callback runs with m_obj.
            if (m_selectData != null)
                m_selectData.SetSelect(false);

            m_selectData = menu.m_data;

            if (m_selectData != null)
                m_selectData.SetSelect(true);

            m_selectData.m_clickCallback(menu.m_data.m_obj);
        }
    }

    /// <summary>
    /// Walks the whole tree and selects every node whose m_obj equals dataObj by object.Equals, so
    /// a boxed int matches an equal int. m_selectData ends on the last match in pre-order, and
    /// RefreshSelect then restyles the leaf buttons.
    /// </summary>
    public void SetMenuSelect(object dataObj)
    {
        m_selectDataObj = dataObj;
        GetAllMenuData(m_data, SetSelectData);
        RefreshSelect();
    }

    private void RefreshSelect()
    {
        if (m_row == null)
            return;
        foreach (var row in m_row)
        {
            foreach (var menu in row.m_menu)
            {
                if (menu.m_data.m_clickCallback != null)
                {
                    if (menu.m_data.m_selected)
                    {
                        menu.SetSelectable();
                    }
                    else
                        menu.SetNormal();
                }
            }
        }
    }

    private void SetSelectData(GroupMenuData data)
    {
        bool s = object.Equals(data.m_obj, m_selectDataObj);
        data.SetSelect(s);
        if (s)
        {
            m_selectData = data;
        }
    }

    /// <summary>
    /// Pre-order: each node is visited before its children, and the root is included.
    /// </summary>
    public static void GetAllMenuData(GroupMenuData data, System.Action<GroupMenuData> func)
    {
        if (data == null)
            return;
        func.Invoke(data);
        foreach (var c in data.m_child)
        {
            GetAllMenuData(c, func);
        }
    }


    public void Clear()
    {
        if (m_row != null)
        {
            foreach (var r in m_row)
            {
                Destroy(r.gameObject);
            }
            m_row.Clear();
            m_row = null;
        }

        if (m_data != null)
        {
            m_data.Clear();
            m_data = null;
        }
    }

    public void SetNumericMenu(int size, System.Action<object> callback)
    {
        var data = new GroupMenuData("NumericMenu");
        GenerateNumData(data, 1, size, callback);
        SetData(data);
    }

    /// <summary>
    /// A range of up to ten numbers becomes leaves. A larger range is split into blocks of grpSize,
    /// the smallest power of ten giving at most ten full blocks, and each block is built
    /// recursively. For 1 to 250, total 250 gives grpTotal 2 and grpSize 100, so "1 - 100" and "101
    /// - 200" are made and "201 - 250" follows below. 201 to 250 then splits into five blocks of
    /// 10. A size below 1 gives an empty menu.
    /// </summary>
    private void GenerateNumData(GroupMenuData data, int start, int end, System.Action<object> callback)
    {
        int total = end - start + 1;

        if (total <= 10)
        {
            for (int i = start; i <= end; i++)
            {
                var d = new GroupMenuData(i.ToString());
                data.AddChild(d);
                d.m_obj = i;
                d.m_clickCallback = callback;
            }
            return;
        }

        int grpTotal = total;
        int grpSize = 1;
        while (grpTotal > 10)
        {
            grpTotal /= 10;
            grpSize *= 10;
        }

        int cur = start;
        for(int i = 0; i < grpTotal; i++)
        {
            var end1 = cur + grpSize - 1;
            var d = new GroupMenuData(cur + " - " + end1);
            data.AddChild(d);
            GenerateNumData(d, cur, end1, callback);
            cur = end1 + 1;
        }

        // For example, a size of 11 yields "1 - 10" plus a one-number block "11 - 11".
        if (cur <= end)//最后一组比grpSize小
        {
            var d = new GroupMenuData(cur + " - " + end);
            data.AddChild(d);
            GenerateNumData(d, cur, end, callback);
        }
    }
}

/// <summary>
/// One menu row; m_menu is its pool of buttons, grown and rebound by GroupMenuPanel.GetMenuRow.
/// </summary>
public class GroupMenuRow : BFButton
{
    [HideInInspector]
    public List<GroupMenu> m_menu;
}
