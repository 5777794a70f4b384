/*
 * Implements a hover-to-click button. When the pointer enters, a coroutine waits HoverTime, grows
 * fillImage over ClickTime seconds and calls OnClick when the fill is complete. A direct pointer
 * click calls OnClick at once. Both paths share the private _isClickFinish flag, so a click from
 * one path ends the other's pending fill, and an ordinary click that follows a timed click is
 * ignored. The static joystickStatus is updated through an AndroidCallback event that each enabled
 * button subscribes to; while it is set, hover fills are blocked and clicks are not marked
 * finished. SetNormal, SetSelectable and SetDisable switch the overlay images, the text and icon
 * colors, and the _state that the coroutine checks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CurvedUI;
using System;

namespace DorvaRo
{
    public class BFButton : BFSelectablePanel, IPointerClickHandler, IPointerExitHandler, IPointerEnterHandler
    {
        public bool Clickable = true;
        /// <summary>
        /// When true, the hover coroutine keeps clicking for as long as the pointer stays, once
        /// every HoverTime plus ClickTime.
        /// </summary>
        public bool ClickAgain = true;
        /// <summary>
        /// Seconds the pointer must stay before the fill starts; with ClickAgain it is also the
        /// pause before each repeat.
        /// </summary>
        public float HoverTime = 0.1f;
        /// <summary>
        /// Seconds the fill takes to go from 0 to 1; at 0 or below, the click fires right after the
        /// HoverTime wait with no fill.
        /// </summary>
        public float ClickTime = 0.6f;
        public float enterTime = 2.0f;
        public bool isSelectableAfterHover = false;
        public bool isSelectableAfterClick = false;
        /// <summary>
        /// Together with isFullAfterExit, this chooses what fillImage shows after the pointer
        /// leaves; the cases are worked in PointerExit.
        /// </summary>
        public bool isfillFullAfterExit = false;
        public bool isFullAfterExit = false;
        public Color32 enanleColor = new Color32(255, 255, 255, 255);
        public Color32 disableColor = new Color32(180, 180, 180, 255);
        /// <summary>
        /// Opaque payload for callers; nothing in this class reads it.
        /// </summary>
        [HideInInspector]
        public System.Object Data = null;

        public Action<Vector3> setHitPositionAction;

        //计时器
        public Image fillImage;
        //标选图片
        public BFImage selectableImage;
        //禁用图片
        public BFImage disableImage;
        public Text text;
        public BFImage icon;
        private CurvedUIVertexEffect _curvedUIVertexEffect;
        /// <summary>
        /// Hover starts a fill only in the normal state, and the fill loop stops once the state
        /// becomes disable.
        /// </summary>
        ButtonState _state;
        /// <summary>
        /// Set after a click from either path. While it is true, a non-joystick pointer click is
        /// ignored and a running fill ends. It is cleared when a hover starts, when a joystick
        /// connects, before each repeat fill, and when a pointer click ends a fill.
        /// </summary>
        private bool _isClickFinish = false;//点击是否完成

        /// <summary>
        /// Static, so one joystick status is shared by every button instance.
        /// </summary>
        public static bool joystickStatus;

        public void OnEnable()
        {
            base.OnEnable();

            if (fillImage != null)
            {
                // Cached so the fill code can mark the effect dirty on every fill change without
                // calling GetComponent again.
                _curvedUIVertexEffect = fillImage.GetComponent<CurvedUIVertexEffect>();
                if (_curvedUIVertexEffect != null)
                {
                    _curvedUIVertexEffect.SetDirty();
                }
            }
            if (selectableImage != null)
            {
                selectableImage.SetAllDirty();
            }
            if (disableImage != null)
            {
                disableImage.SetAllDirty();
            }
            // Subscribed here and removed in OnDisable, so only enabled buttons receive joystick
            // status changes.
            AndroidCallback.Instance.JoystickStatusCallback += JoystickStatusCallback;
        }

        public void JoystickStatusCallback(bool status)
        {
            DebugHelper.Log(string.Format("dev->BFButton.JoystickStatusCallback:status({0})", status));
            joystickStatus = status;
            // A connected joystick clears the finished flag, so the next pointer click is not
            // swallowed.
            if (joystickStatus)
            {
                _isClickFinish = false;
            }

        }

        public void OnDisable()
        {
            base.OnDisable();

            AndroidCallback.Instance.JoystickStatusCallback -= JoystickStatusCallback;
        }

        public virtual void SetNormal()
        {
            if (selectableImage != null)
            {
                selectableImage.fillAmount = 0;
                selectableImage.SetAllDirty();
                selectableImage.gameObject.SetActive(false);
            }
            if (disableImage != null)
            {
                disableImage.fillAmount = 0;
                disableImage.SetAllDirty();
            }
            // The fill is cleared only after a completed click; a fill that is still in progress
            // is left as it is.
            if (fillImage != null && _isClickFinish)
            {
                fillImage.fillAmount = 0;
                fillImage.SetAllDirty();
            }
            _state = ButtonState.normal;
            ShowWaiting = true;

            SetEnableColor();
        }

        public virtual void SetSelectable()
        {
            if (selectableImage != null)
            {
                selectableImage.gameObject.SetActive(true);
                selectableImage.fillAmount = 1;
                selectableImage.SetAllDirty();
            }
            _state = ButtonState.selected;

            SetEnableColor();
        }

        public void SetDisable()
        {
            if (disableImage != null)
            {
                disableImage.gameObject.SetActive(true);
                disableImage.fillAmount = 1;
                disableImage.SetAllDirty();
            }
            if (selectableImage != null)
            {
                selectableImage.fillAmount = 0;
                selectableImage.SetAllDirty();
                selectableImage.gameObject.SetActive(false);
            }
            if (fillImage != null)
            {
                fillImage.fillAmount = 0;
                fillImage.SetAllDirty();
            }
            ShowWaiting = false;
            _state = ButtonState.disable;
            SetDisableColor();
        }

        public void SetEnableColor()
        {
            if (icon != null)
            {
                icon.color = enanleColor;
            }
            if(text != null)
            {
                text.color = enanleColor;
            }
        }

        public void SetDisableColor()
        {
            if (icon != null)
            {
                icon.color = disableColor;
            }
            if (text != null)
            {
                text.color = disableColor;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);

            // Selected or disabled buttons start no fill, and neither does any button while a
            // joystick is connected.
            if (_state != ButtonState.normal || joystickStatus)
                return;

            if (Clickable && gameObject.activeSelf)
            {
                // Started by name so that PointerExit can stop it with StopCoroutine using the
                // same string.
                StartCoroutine("PointerEnterCor");
            }
            if (isSelectableAfterHover)
            {
                SetSelectable();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Clickable)
            {
                PointerExit();
            }
            base.OnPointerExit(eventData);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Joystick clicks always pass: the flag is cleared first and is not set afterwards.
            if (joystickStatus)
            {
                _isClickFinish = false;
            }
            // Blocks a second ordinary click once the hover fill or an earlier click has already
            // fired OnClick.
            if (_isClickFinish)
            {
                return;
            }
            OnClick();
            if (!joystickStatus)
            {
                _isClickFinish = true;//手柄点击不关联
            }
            if (isSelectableAfterClick)
            {
                SetSelectable();
            }
            else
            {
                // For an ordinary click _isClickFinish is now true, so SetNormal also zeroes
                // fillImage here.
                SetNormal();
            }
        }

        IEnumerator PointerEnterCor()
        {
            _isClickFinish = false;
            bool repeatClick = false;

            while (true)
            {
                // Trace with HoverTime 0.1 and ClickTime 0.6: after 0.1 s the fill rises by
                // deltaTime/0.6 each frame and reaches 1 about 0.6 s later, then OnClick runs.
                yield return new WaitForSeconds(HoverTime);
                // On repeat passes, the flag left by the previous timed click is cleared only now,
                // so an ordinary click during the HoverTime wait is still ignored.
                if (repeatClick)
                {
                    _isClickFinish = false;
                    repeatClick = false;
                }
                float time = 0;
                while (time < ClickTime)
                {
                    // A pointer click sets _isClickFinish, which stops the fill at its current
                    // frame.
                    if (_state == ButtonState.disable || _isClickFinish)
                        break;
                    time += Time.deltaTime;
                    if (fillImage != null)
                    {
                        if (_curvedUIVertexEffect != null)
                        {
                            _curvedUIVertexEffect.SetDirty();
                        }
                        fillImage.fillAmount = time / ClickTime;
                    }
                    yield return 0;
                }

                if (_state == ButtonState.disable)
                {
                    break;
                }

                // A pointer click ended the fill and has already called OnClick, so the flag is
                // cleared and the coroutine ends without a second click.
                if (_isClickFinish)
                {
                    //泡泡或上层按钮点击事件
                    _isClickFinish = false;
                    break;
                }

                OnClick();//下层按键点击事件
                _isClickFinish = true;
                repeatClick = true;
                
                // Without ClickAgain the fill is cleared and the coroutine ends. _isClickFinish
                // stays true, so an ordinary click is ignored until the pointer enters again.
                if (!ClickAgain)
                {

                    if (fillImage != null)
                    {
                        if (_curvedUIVertexEffect != null)
                        {
                            _curvedUIVertexEffect.SetDirty();
                        }
                        fillImage.fillAmount = 0f;
                        fillImage.SetAllDirty();
                    }
                    if (isSelectableAfterClick)
                    {
                        SetSelectable();
                    }
                    break;
                }
            }
        }

        void PointerExit()
        {
            StopCoroutine("PointerEnterCor");
            if (fillImage != null)
            {
                if (_curvedUIVertexEffect != null)
                {
                    _curvedUIVertexEffect.SetDirty();
                }
                // Worked cases: with isfillFullAfterExit false the fill becomes 0. With it true
                // and isFullAfterExit false, the fill becomes 1. With both true, a fill of about 1
                // stays at 1, and a partial fill such as 0.4 drops to 0.
                if (!isfillFullAfterExit)
                {
                    fillImage.fillAmount = 0;
                }
                else
                {
                    if(!isFullAfterExit)
                    {
                        fillImage.fillAmount = 1;
                    }
                    else
                    {
                        if (isFullAfterExit && Mathf.Approximately(fillImage.fillAmount, 1))
                        {
                            fillImage.fillAmount = 1;
                        }
                        else
                        {
                            fillImage.fillAmount = 0;
                        }
                    }
                }
            }
        }

        public override void SetHitPosition(Vector3 position)
        {
            base.SetHitPosition(position);
            if (setHitPositionAction != null)
            {
                setHitPositionAction.Invoke(position);
            }
        }

        public void FreshFillImage()
        {
            if (fillImage != null)
            {
                // Fetched here when OnEnable found no effect or has not run yet.
                if (_curvedUIVertexEffect == null)
                {
                    _curvedUIVertexEffect = fillImage.GetComponent<CurvedUIVertexEffect>();
                }
                if (_curvedUIVertexEffect != null)
                {
                    _curvedUIVertexEffect.SetDirty();
                }
            }
        }

        /// <summary>
        /// Hides fromPanel and puts toPanel into items in place of the first entry whose name
        /// matches fromPanel's name, then makes this button its parentPanel. Entries are matched by
        /// name, not by reference; if none matches, toPanel is not added.
        /// </summary>
        public void ChangeSelectItem(BFSelectablePanel fromPanel ,BFSelectablePanel toPanel)
        {
            fromPanel.gameObject.SetActive(false);
            for (int i = 0; i < items.Count; i++)
            {
                if (fromPanel.name.Equals(items[i].name))
                {
                    items[i] = toPanel;
                    items[i].parentPanel = this;
                    break;
                }
            }
        }
    }
}
