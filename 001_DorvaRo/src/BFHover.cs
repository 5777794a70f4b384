/*
 * A state value is mapped to one of three hooks that subclasses implement. One subclass recolors a
 * UI graphic; the other swaps which of two objects is active. Callers drive both only through
 * SetState, and each hook returns early when its targets are not assigned.
 */
using UnityEngine;

public abstract class BFBaseHoverState : MonoBehaviour
{
    /// <summary>
    /// Dispatches on the state value; any value other than the three checked here leaves the
    /// visuals unchanged.
    /// </summary>
    public void SetState(SelectabelStateType type)
    {
        if(type == SelectabelStateType.Nomal)
        {
            SetToNomalState();
        }
        else if(type == SelectabelStateType.Hover)
        {
            SetToHoverState();
        }
        else if(type == SelectabelStateType.Disable)
        {
            SetToDisbaleState();
        }

    }
    public abstract void SetToNomalState();
    public abstract void SetToHoverState();
    public abstract void SetToDisbaleState();
}

public class BFHoverColor : BFBaseHoverState
{
    public UnityEngine.UI.MaskableGraphic _targetImage;
    /// <summary>
    /// Unity multiplies all four channels, so gray scaled by 1.3 gives 0.65 per colour channel.
    /// Normal and disable therefore look the same unless they are set differently.
    /// </summary>
    public Color _normalColor = Color.gray * 1.3f;
    public Color _hoverColor = Color.white ;
    public Color _disableColor = Color.gray * 1.3f;
    public override void SetToNomalState()
    {
        // With no graphic assigned, each state change is silently skipped.
        if(_targetImage == null)
        {
            return;
        }
        _targetImage.color = _normalColor;
    }

    public override void SetToHoverState()
    {
        if(_targetImage == null)
        {
            return;
        }
        _targetImage.color = _hoverColor;
    }
    public override void SetToDisbaleState()
    {
        if(_targetImage == null)
        {
            return;
        }
        _targetImage.color = _disableColor;
    }
}

public class BFHoverObj : BFBaseHoverState
{
    public Transform _targetTrans;
    public GameObject _normalObject;
    public GameObject _hoverObject;

    public override void SetToNomalState()
    {
        // Falls back to this component's own transform when none is assigned.
        if(_targetTrans == null)
        {
            _targetTrans = transform;
        }
        if(_targetTrans == null || _normalObject == null || _hoverObject == null)
        {
            return;
        }
        _normalObject.SetActive(true);
        _hoverObject.SetActive(false);
    }

    public override void SetToHoverState()
    {
        if(_targetTrans == null)
        {
            _targetTrans = transform;
        }
        if(_targetTrans == null || _normalObject == null || _hoverObject == null)
        {
            // Hover logs an error when either object is missing, while the normal state returns
            // without logging.
            Debug.LogError("Please add normal object when user BFHoverSprite");
            return;
        }
        _normalObject.SetActive(false);
        _hoverObject.SetActive(true);
    }
    /// <summary>
    /// Disable only fills in the transform and leaves the active flags of both objects as they
    /// were.
    /// </summary>
    public override void SetToDisbaleState()
    {
        if(_targetTrans == null)
        {
            _targetTrans = transform;
        }
    }
}
