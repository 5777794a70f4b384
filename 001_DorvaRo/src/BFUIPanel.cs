/*
 * Tracks whether a UI panel counts as shown and builds DOTween scale sequences for bringing it in
 * and out. PlayBringIn and PlayBringBack do not animate; they flip the shown flag and run their
 * callbacks straight away. IsInShowingAnim compares the game clock with _endShowingTime.
 */
using UnityEngine;
using DG.Tweening;

public class BFUIPanel : MonoBehaviour
{
    [SerializeField]
    bool _isShow = false;

    public float _ShowViewDelay;
    public bool _IsKeepSectionView = true;
    public string ViewShowName = string.Empty;

    private float _endShowingTime = 0f;

    public Sequence bringInSequence;
    public Sequence bringBackSequence;

    #region Public Sturcture

    public bool IsShow
    {
        get
        {
            return _isShow;
        }
    }

    /// <summary>
    /// 主要是用于info中的show属性
    /// </summary>
    /// <param name="isShow"></param>
    public void SetShowState( bool isShow )
    {
        _isShow = isShow;
    }

    public bool IsInShowingAnim
    {
        get
        {
            // Only returns false once Time.time has passed _endShowingTime; an exactly equal time
            // still counts as showing.
            if ( Time.time - _endShowingTime > 0f ) return false;

            return true;
        }
    }

    public Sequence CommonViewBringinAnim()
    {
        Sequence commonBringSequence = DOTween.Sequence();

        // The scale is zeroed before the sequence is built so the panel starts invisible. It then
        // waits 0.3 s and grows to full size over 0.5 s. SetAutoKill(false) applies to the whole
        // sequence, which keeps it alive after completion so it can be replayed.
        transform.localScale = Vector3.zero;
        commonBringSequence.AppendInterval(0.3f);
        commonBringSequence.Append( transform.DOScale( new Vector3( 1f, 1f, 1f ), 0.5f ).SetEase(Ease.InSine ) ).SetAutoKill(false);

        return commonBringSequence;
    }

    public Sequence CommonViewBringbackAnim()
    {
        Sequence commonBringSequence = DOTween.Sequence();

        // No delay here: it shrinks from whatever scale the panel has now down to zero over 0.5 s,
        // and it also stays alive for replay.
        commonBringSequence.Append( transform.DOScale( new Vector3( 0f, 0f, 0f ), 0.5f ).SetEase(Ease.InSine ) ).SetAutoKill(false);

        return commonBringSequence;
    }

    /// <summary>
    /// Sets the flag first, then runs startAction and endAction back to back in that order, and
    /// always returns null.
    /// </summary>
    public GameObject PlayBringIn( float delayShow, System.Action startAction = null, System.Action endAction = null )
    {
        _isShow = true;
        if (startAction != null) startAction();
        if (endAction != null) endAction();

        return null;
    }

    public GameObject PlayBringBack( System.Action startAction, System.Action endAction)
    {
        // Mirrors PlayBringIn: clears the flag, then runs both callbacks immediately and returns
        // null.
        _isShow = false;

        if ( startAction != null) startAction();
        if ( endAction != null) endAction();

        return null;
    }

    #endregion

    public void UpdateViewName()
    {
    }

    public void SetViewName( string name )
    {
        ViewShowName = name;
    }
}
