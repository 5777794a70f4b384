/*
 * Input module for gaze pointing: each frame it raycasts from a fixed screen point, the centre by
 * default, and turns changes of the hit BFSelectablePanel into pointer enter and exit events on
 * that panel and its parentPanel chain. Awake finds the head cursor with its dot and waiting
 * spinner, moves it under the main camera and enables head control. Process runs the hit test only
 * while the static IsEnable is true; when it is false it exits the last selected panel and all its
 * ancestors once and clears it. Instance and IsEnable are static, so they hold the state of the
 * last module that woke.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DorvaRo;

public class CenterCross : BaseInputModule
{
    /// <summary>
    /// Shared switch read by Process and set by EnableControl.
    /// </summary>
    public static bool IsEnable;
    public static CenterCross Instance;
    /// <summary>
    /// When false, Show(false) is ignored so the cursor cannot be hidden through it.
    /// </summary>
    public bool EnableHide = true;
    Transform _head;
    Transform _hadContainer;
    GameObject _mainCamera;
    GameObject _rotateSprite;
    GameObject _dotSprite;
    BFSelectablePanel _selectedNode;
    public BFSelectablePanel SelectedNode
    {
      get { return _selectedNode; }
      set { _selectedNode = value; }
    }
    /// <summary>
    /// Reused for every raycast so no new list is allocated each frame.
    /// </summary>
    List<RaycastResult> _raycastResultCache = new List<RaycastResult>();
    /// <summary>
    /// Viewport fraction used as the pointer position; (0.5, 0.5) on a 1920x1080 screen gives (960,
    /// 540).
    /// </summary>
    public Vector2 hotspot = new Vector2(0.5f, 0.5f);


    Vector2 pos;
    Canvas canvas;
    public static EventSystem eventSystem;
    PointerEventData _pointerData;
    /// <summary>
    /// Panel hit in the current frame; reset to null at the start of each hit test.
    /// </summary>
    BFSelectablePanel currentNode;

    protected override void Awake()
    {
        Instance = this;
        _mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        GameObject headCtrl = transform.Find("HeadCtrl").gameObject;
        _head = headCtrl.transform.Find("head");
        _rotateSprite = _head.Find("Container/waitting").gameObject;
        // The spinner starts hidden and the dot visible.
        _rotateSprite.SetActive(false);
        _dotSprite = _head.Find("Container/click").gameObject;
        _dotSprite.SetActive(true);

        // Reparenting the head control under the camera makes the cursor follow the view.
        headCtrl.transform.SetParent(_mainCamera.transform);

        //设置头控
        PlayerData.HeadControl = true;
        // Head control is forced on here, so IsEnable becomes true whenever the head was found.
        EnableControl(PlayerData.HeadControl);

        canvas = GameObject.Find("MainCanvas").GetComponent<Canvas>();
        eventSystem = GetComponent<EventSystem>();
        // This one PointerEventData is reset and reused for the raycast; events sent to panels use
        // fresh instances.
        _pointerData = new PointerEventData(eventSystem);

        BFButton.joystickStatus = Services.PublicService.GetJoystickStatus();
        DebugHelper.Log("dev->BFButton.joystickStatus0:" + BFButton.joystickStatus);
    }

    public override void Process()
    {
        // Disabled: send exit to the last panel and every ancestor so none stays highlighted, then
        // forget it; this runs once because _selectedNode is cleared.
        if (!IsEnable)
        {
            if (_selectedNode != null)
            {
                PointerEventData pointerData = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(_selectedNode.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                var tempNode = _selectedNode;
                while (tempNode.parentPanel != null)
                {
                    ExecuteEvents.Execute(tempNode.parentPanel.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                    tempNode = tempNode.parentPanel;
                }
                _selectedNode = null;
            }
            return;
        }

        SetSelectedNode();

    }

    /// <summary>
    /// 获取头控
    /// </summary>
    public Transform GetHead()
    {

        return _head;
    }
    #region Head Contoller
    /// <summary> 使能头控制器 /// </summary>
    public void EnableControl(bool enable)
    {
        // Falls back to a direct child named head; if none exists the call returns with IsEnable
        // unchanged.
        if (_head == null)
        {
            _head = transform.Find("head");
            if (_head == null)
            {
                return;
            }
        }

        IsEnable = enable;
        _head.gameObject.SetActive(enable);

    }
    #endregion
   

    /// <summary>
    /// 设置可见性
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (_dotSprite != null)
        {
            _dotSprite.SetActive(visible);
        }
    }

    /// <summary>
    /// 显示头控等待
    /// </summary>
    public void Show(bool show)
    {
        // Hiding is blocked while EnableHide is false; showing always goes through, and the
        // spinner and dot are toggled together.
        if (!EnableHide && !show)
        {
            return;
        }
        if (_rotateSprite == null || _dotSprite == null)
            return;
        _rotateSprite.SetActive(show);
        _dotSprite.SetActive(show);
    }

    /// <summary>
    /// 设置头控片
    /// </summary>
    /// <param name="depth"></param>
    /// <param name="scale"></param>
    public void SetDepthScale(float depth, float scale, bool reset = false)
    {
        if (_head == null)
        {
            return;
        }
        // Depth sets only the world z; scale applies to x and y with z kept at 1.
        Vector3 temp = _head.position;
        temp.z = depth;
        _head.position = temp;
        _head.localScale = new Vector3(scale, scale, 1);
        // With reset the local position is overwritten to (0, 0, 1200) after the depth is set, so
        // the depth does not last.
        if (reset)
            _head.transform.localPosition = new Vector3(0, 0, 1200);
    }
    public BFSelectablePanel CurrentNode
    {
        get { return currentNode; }
        set { currentNode = value; }
    }
    /// <summary>
    /// Hit-tests at the hotspot and records where inside the panel it hit; when the hit panel
    /// changed, sends exits to panels no longer under the pointer and enters to the new panel and
    /// the ancestors it keeps selected.
    /// </summary>
    void SetSelectedNode()
    {
        if (eventSystem == null)
        {
            Debug.LogError("CenterCross.eventSystem == null");
            return;
        }
        currentNode = null;

        _raycastResultCache.Clear();
        _pointerData.Reset();
        _pointerData.position = new Vector2(hotspot.x * Screen.width, hotspot.y * Screen.height);
        eventSystem.RaycastAll(_pointerData, _raycastResultCache);
        // FindFirstRaycast takes the first result that has a GameObject.
        _pointerData.pointerCurrentRaycast = FindFirstRaycast(_raycastResultCache);
        if (_pointerData.pointerCurrentRaycast.gameObject != null)
        {
            // Only a BFSelectablePanel on the hit object itself counts; a hit object without one
            // yields null.
            currentNode = _pointerData.pointerCurrentRaycast.gameObject.GetComponent<BFSelectablePanel>();

            if (currentNode != null && currentNode.HitPositon)
            {
                // Converts the screen point into the panel's local coordinates using the canvas's
                // world camera, so panels with HitPositon set get the hit point every frame.
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(currentNode.transform as RectTransform, _pointerData.position, canvas.worldCamera, out pos))
                {
                    currentNode.SetHitPosition(pos);
                }
                else
                {
                    DebugHelper.LogError("ScreenPointToLocalPointInRectangle Error");
                }
            }
        }

        if (currentNode != _selectedNode)
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            if (_selectedNode != null)
            {
                // Leaving a panel always hides the spinner; it may be shown again below for the
                // new panel.
                _rotateSprite.SetActive(false);
                if (currentNode != null)
                {
                    // If the old panel is an ancestor of the new one and the child directly below
                    // it has isParentKeepSelected, no exit is sent at all, e.g. moving from panel
                    // A onto its child B when B keeps its parent selected.
                    bool isNextParentHasSelected = false;
                    var tempNextParentNode = currentNode;
                    while (tempNextParentNode.parentPanel != null)
                    {
                        if (tempNextParentNode.parentPanel == _selectedNode && tempNextParentNode.isParentKeepSelected)
                        {
                            isNextParentHasSelected = true;
                            break;
                        }
                        tempNextParentNode = tempNextParentNode.parentPanel;
                    }

                    if (!isNextParentHasSelected)
                    {
                        ExecuteEvents.Execute(_selectedNode.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                        var tempNode = _selectedNode;
                        // Walks up from the old panel sending exits and stops at the first
                        // ancestor that is the new panel or one of its ancestors; e.g. old C under
                        // B under A, new D under B: C gets exit, then B matches D's parent and the
                        // walk stops, so B and A get none.
                        while (tempNode.parentPanel != null)
                        {
                            
                            bool hasSelect = false;
                            var tempCurrentParentNode = currentNode;
                            if (tempNode.parentPanel == tempCurrentParentNode)
                            {
                                hasSelect = true;
                            }
                            else
                            {
                                while (tempCurrentParentNode.parentPanel != null)
                                {
                                    if (tempNode.parentPanel != tempCurrentParentNode.parentPanel)
                                    {
                                        tempCurrentParentNode = tempCurrentParentNode.parentPanel;
                                    }
                                    else
                                    {
                                        hasSelect = true;
                                        break;
                                    }
                                }
                            }

                            if (!hasSelect)
                            {
                                ExecuteEvents.Execute(tempNode.parentPanel.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                                tempNode = tempNode.parentPanel;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // No panel is hit now: exit the old panel and its whole ancestor chain.
                    ExecuteEvents.Execute(_selectedNode.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                    var tempNode = _selectedNode;
                    while (tempNode.parentPanel != null)
                    {
                        ExecuteEvents.Execute(tempNode.parentPanel.gameObject, pointerData, ExecuteEvents.pointerExitHandler);
                        tempNode = tempNode.parentPanel;
                    }
                }
            }

            if (currentNode != null)
            {
                // The spinner shows on panels that ask for it while their items list is empty.
                if (currentNode.ShowWaiting && currentNode.items.Count == 0)
                {
                    _rotateSprite.SetActive(true);
                }

                // Enter is skipped for panels that already report isSelected, so they get no
                // second enter.
                if (!currentNode.isSelected)
                {
                    ExecuteEvents.Execute(currentNode.gameObject, pointerData, ExecuteEvents.pointerEnterHandler);
                }

                // Ancestors get enter only while each child on the way up has
                // isParentKeepSelected; the first child without it ends the walk.
                var tempNode = currentNode;
                while (tempNode.parentPanel != null)
                {
                    if (!tempNode.isParentKeepSelected)
                        break;
                    if (!tempNode.parentPanel.isSelected)
                    {
                        ExecuteEvents.Execute(tempNode.parentPanel.gameObject, pointerData, ExecuteEvents.pointerEnterHandler);
                    }
                    tempNode = tempNode.parentPanel;
                }
            }
            // Updated only when the hit panel changes, so the next frame compares against it.
            _selectedNode = currentNode;
        }
    }

    /// <summary>
    /// True only in the frame where the first touch begins, on devices that support touch.
    /// </summary>
    private bool CheckTouch()
    {
        if (Input.touchSupported)
        {
            if (Input.touchCount > 0)
            {
                Touch tchTemp = Input.touches[0];
                Debug.Log(tchTemp.phase);
                if (tchTemp.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }
        return false;
    }
   

}
