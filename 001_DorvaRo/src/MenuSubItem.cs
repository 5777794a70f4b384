/*
 * Button that switches between two texts: the selected state shows m_secText and hides
 * m_titleText, and the normal state does the reverse. SetSelectable and SetNormal call Awake first
 * if _isStart is not yet set, so they work before Unity has awakened the object. A click runs the
 * base handling and then m_clickCallback with this item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using DorvaRo;

public class MenuSubItem : BFButton
{
    public string m_eventKey;
    public Text m_titleText;
    public Text m_secText;
    public System.Action<MenuSubItem> m_clickCallback;
    private Color m_orgColor = Color.white;
    public Color m_secColor = Color.white;

    override public void Awake()
    {
        if (_isStart)
            return;
        base.Awake();
        if (m_titleText != null)
        {
            m_titleText.gameObject.name = base.gameObject.name + "_text";
            // The title's starting color, which SetTextColor restores when called with false after
            // waiting one frame.
            m_orgColor = m_titleText.color;
        }
    }

    public override void SetSelectable()
    {
        if (!_isStart)
            Awake();
        base.SetSelectable();
        if (m_secText != null) m_secText.gameObject.SetActive(true);
        if (m_titleText != null) m_titleText.gameObject.SetActive(false);
    }

    override public void SetNormal()
    {
        if (!_isStart)
            Awake();
        base.SetNormal();
        if (m_secText != null) m_secText.gameObject.SetActive(false);
        if (m_titleText != null) m_titleText.gameObject.SetActive(true);
    }

    private IEnumerator SetTextColor(bool select)
    {
        yield return null;
        if (m_titleText != null)
        {
            m_titleText.color = (select) ? m_secColor : m_orgColor;
            m_titleText.SetAllDirty();
        }
    }

    public override void OnClick()
    {
        base.OnClick();
        if (m_clickCallback != null) m_clickCallback(this);
    }
}
