/*
 * Carousel that shows one banner image at a time and moves on every interval seconds, keeping a
 * title label and the attached buttons' Data in step with the visible banner. CreateBannar builds
 * one image per CommonListItemVO, using the original rawImage for the first and clones for the
 * rest, and hides images by setting their size to zero rather than deactivating them. RunCor loops
 * until stopped: with SettingController.isMaskOpen it slides the next image in from the left under
 * the Mask, otherwise it swaps sizes at once, then advances the indices with wrap-around. The loop
 * runs only while the object is active and there are at least two banners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// 基础轮播
    /// </summary>
    public class BFBannar : BaseView
    {
        /// <summary>
        /// 图片输出控件
        /// </summary>
        public BFRawImage rawImage;
        /// <summary>
        /// Buttons whose Data is set to the visible banner on every change.
        /// </summary>
        public List<BFButton> btnList = new List<BFButton>();

        public BFText text;
        /// <summary>
        /// 展示间隔时间
        /// </summary>
        public float interval;
        /// <summary>
        /// 单张移动时间
        /// </summary>
        public float itemMoveDuration;
        
        RectTransform _rect;
        List<RectTransform> _rawImageList = new List<RectTransform>();
        /// <summary>
        /// 当前展示图片
        /// </summary>
        int _currentRawImageIndex = 0;
        /// <summary>
        /// 下张展示图片
        /// </summary>
        int _nextRawImageIndex = 1;
        /// <summary>
        /// 图片个数
        /// </summary>
        int _maxRawImageCount = 1;
        /// <summary>
        /// 下张展示图片的初始位置
        /// </summary>
        float _nextX;
        /// <summary>
        /// banner数据
        /// </summary>
        CommonListItemVO[] _bannars;
        /// <summary>
        /// 图片大小
        /// </summary>
        Vector2 _scale = new Vector2(0, 0);

        /// <summary>
        /// rawImage初始值
        /// </summary>
        Vector2 _rawIamgeInitPos = Vector2.zero;
        
        /// <summary>
        /// 播放协程
        /// </summary>
        Coroutine loopCoroutine;


        /// <summary>
        /// Lets CreateBannar call Start early without capturing the initial position twice.
        /// </summary>
        bool _isStart = false;
        public void Start()
        {
            if (_isStart)
                return;
            _isStart = true;
            // Every image is laid out at this position.
            _rawIamgeInitPos = rawImage.GetComponent<RectTransform>().anchoredPosition;
        }

        public void OnEnable()
        {
            base.OnEnable();
            _rect = GetComponent<RectTransform>();
            // On re-enable with two or more banners, the current image is restored to full size at
            // the start position, the next one is hidden, and the loop restarts.
            if (_bannars != null && _maxRawImageCount > 1)
            {
                _rawImageList[_currentRawImageIndex].anchoredPosition = _rawIamgeInitPos;
                _rawImageList[_currentRawImageIndex].sizeDelta = _scale;
                _rawImageList[_nextRawImageIndex].sizeDelta = Vector2.zero;
                loopCoroutine = StartCoroutine(RunCor());
            }

            StartCoroutine(MaskSetCor());
        }

        /// <summary>
        /// 最后优化一帧，当，遮罩被预设关掉了，先开启再关掉，为了将图层放到正确位置
        /// </summary>
        /// <returns></returns>
        private IEnumerator MaskSetCor()
        {
            yield return 0;
            if (!SettingController.isMaskOpen)
            {
                gameObject.GetComponent<Mask>().enabled = false;
            }
        }

        public void OnDisable()
        {
            if (loopCoroutine != null)
                StopCoroutine(loopCoroutine);
        }

        /// <summary>
        /// 创建Banner
        /// </summary>
        /// <param name="bannars"></param>
        /// <param name="index"></param>
        public void CreateBannar(CommonListItemVO[] bannars, int index)
        {
            // Start runs first so _rawIamgeInitPos is known even when this is called before
            // Unity's Start.
            Start();
            if (loopCoroutine != null)
                StopCoroutine(loopCoroutine);

            // Restarts from the first banner; the running loop was stopped above so it cannot
            // advance these indices.
            this._currentRawImageIndex = 0;
            this._nextRawImageIndex = 1;
            _bannars = bannars;
            
            RectTransform oriRawImageTrans = rawImage.GetComponent<RectTransform>();
            // The target size is read from rawImage only while _scale is still zero.
            if(_scale == new Vector2(0,0))
                _scale = oriRawImageTrans.sizeDelta;


            for (int i = 0; i < bannars.Length; i++)
            {
                // The original rawImage serves as the first banner only while the list is empty;
                // on later calls it is reused as entry 0 through the branch below.
                if (i == 0 && _rawImageList.Count == 0)
                {
                    AddTexture("Bannar", rawImage.gameObject, bannars[i].pic_url);
                    _rawImageList.Add(oriRawImageTrans);
                }
                else
                {
                    RectTransform rawImageTransTemp = null;
                    if (i < _rawImageList.Count)
                    {
                        rawImageTransTemp = _rawImageList[i];

                        // Reused images may have been deactivated, so they are turned back on
                        // first.
                        if (!rawImageTransTemp.gameObject.activeInHierarchy)
                        {
                            rawImageTransTemp.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        BFRawImage rawImageTemp = GameObject.Instantiate(rawImage);
                        rawImageTransTemp = rawImageTemp.GetComponent<RectTransform>();
                        _rawImageList.Add(rawImageTransTemp);
                    }               
                    
                    //名字
                    rawImageTransTemp.name = "Bannar" + i;
                    //父节点
                    rawImageTransTemp.SetParent(rawImage.transform.parent,false);
                    //开启遮罩处理，下张图片初始位置如下
                    if (SettingController.isMaskOpen)
                    {
                        this._nextX = oriRawImageTrans.sizeDelta.x * (-1) -20;
                    }
                    // Moved to the first sibling slot, so later banners come before earlier ones
                    // in the hierarchy.
                    rawImageTransTemp.SetAsFirstSibling();
                    //图片大小设置
                    if (i != 0)
                        rawImageTransTemp.sizeDelta = new Vector2(0, 0);
                    else
                        rawImageTransTemp.sizeDelta = _scale;

                    rawImageTransTemp.anchoredPosition = _rawIamgeInitPos;

                    AddTexture(rawImageTransTemp.name, rawImageTransTemp.gameObject, bannars[i].pic_url);
                }
            }
            // The title comes from the first banner; with an empty array the label keeps its old
            // text.
            if(_bannars.Length > 0)
                 SetLabel(text.gameObject, "TitleText", _bannars[0].title);

            _maxRawImageCount = bannars.Length;
            // Images left over from a longer earlier list are hidden by zero size, not destroyed.
            for (int i = bannars.Length; i < _rawImageList.Count; i++)
            {
                _rawImageList[i].sizeDelta = new Vector2(0, 0);
            }
            ResetButtonData();
            
            // If the object is inactive now, OnEnable starts the loop later.
            if (gameObject.activeInHierarchy&&_maxRawImageCount > 1)
            {
                loopCoroutine = StartCoroutine(RunCor());
            }
        }

        /// <summary>
        /// 重置可点击按钮信息
        /// </summary>
        public void ResetButtonData()
        {
            // currentInfo is null when the index is past the array's end, and it is still
            // assigned.
            var currentInfo = ChoseCurrentItem();
            foreach (BFButton btn in btnList)
            {
                btn.Data = currentInfo;
                if (btn.name.Equals("PlayBtn"))
                { 
                        // Only a button named PlayBtn triggers the CheckButtonFunction
                        // notification.
                        App.Notifier.SendNotification("CheckButtonFunction", gameObject, currentInfo);
                }
            }
            // The banner's own BFButton gets the same data as the listed buttons.
            gameObject.GetComponent<BFButton>().Data = currentInfo;
        }

        /// <summary>
        /// 清理轮播
        /// </summary>
        public void Clear()
        { 
            for (int i = 0; i < _rawImageList.Count; i++)
            {
                // The original rawImage is kept and only clones are destroyed; after the list is
                // emptied, the next CreateBannar starts again from the original.
                if (_rawImageList[i] != rawImage.GetComponent<RectTransform>())
                    GameObject.Destroy(_rawImageList[i].gameObject);
            }
            _rawImageList.Clear();
        }
        
        /// <summary>
        /// 切换到当前选中
        /// </summary>
        public CommonListItemVO ChoseCurrentItem()
        {
            if (_bannars.Length > _currentRawImageIndex)
            {
                return _bannars[_currentRawImageIndex];
            }
            return null;
        }

        /// <summary>
        /// 执行间隔切换方法
        /// </summary>
        /// <returns></returns>
        public IEnumerator RunCor()
        {
            while (true)
            {
                // The wait comes before each slide, so the first banner stays for a full interval.
                yield return new WaitForSeconds(interval);
                float time = 0;

                if (SettingController.isMaskOpen)
                {
                    //开启显示遮罩
                    gameObject.GetComponent<Mask>().enabled = true;

                    if (!_rawImageList[this._nextRawImageIndex].gameObject.activeInHierarchy)
                    {
                        _rawImageList[this._nextRawImageIndex].gameObject.SetActive(true);
                    }
                    //图片大小设置
                    _rawImageList[this._nextRawImageIndex].sizeDelta = _scale;
                    //先摆好位置
                    _rawImageList[this._nextRawImageIndex].anchoredPosition = new Vector2(this._nextX, _rawImageList[this._nextRawImageIndex].anchoredPosition.y);

                    // Moves both images right by the same step each frame until the next image
                    // passes x = 0.
                    while (true)
                    {
                        //处理下一个图，放置于上一个图同级层次上面
                        _rawImageList[this._nextRawImageIndex].SetSiblingIndex(_rawImageList[this._currentRawImageIndex].GetSiblingIndex());
                        time += Time.deltaTime;
                        yield return 0;

                        // The step covers |_nextX| in itemMoveDuration seconds: with _nextX =
                        // -820, itemMoveDuration = 0.5 and a 1/60 s frame, each frame moves about
                        // 27.3 units, so the slide takes about 30 frames.
                        float changeX = Time.deltaTime / itemMoveDuration * Mathf.Abs(this._nextX);

                        _rawImageList[this._currentRawImageIndex].anchoredPosition += new Vector2(changeX, 0);
                        _rawImageList[this._nextRawImageIndex].anchoredPosition += new Vector2(changeX, 0);

                        // Once past zero, both are set to x = 0 to remove the last step's
                        // overshoot, and the old image is hidden by zero size.
                        if (_rawImageList[this._nextRawImageIndex].anchoredPosition.x > 0)
                        {
                            _rawImageList[this._currentRawImageIndex].anchoredPosition = new Vector2(0, _rawImageList[this._currentRawImageIndex].anchoredPosition.y);
                            _rawImageList[this._nextRawImageIndex].anchoredPosition = new Vector2(0, _rawImageList[this._nextRawImageIndex].anchoredPosition.y);
                            _rawImageList[this._currentRawImageIndex].sizeDelta = new Vector2(0, 0);
                            break;
                        }
                    }

                    //关闭显示遮罩
                    gameObject.GetComponent<Mask>().enabled = false;
                }
                else
                {
                    //处理下一个图，放置于上一个图同级层次上面
                    _rawImageList[this._nextRawImageIndex].SetSiblingIndex(_rawImageList[this._currentRawImageIndex].GetSiblingIndex());
                    // Without the mask the change is instant: the next image takes full size and
                    // the old one shrinks to zero.
                    _rawImageList[this._nextRawImageIndex].sizeDelta = _scale;
                    _rawImageList[this._currentRawImageIndex].sizeDelta = new Vector2(0, 0);
                }
                // Indices wrap: with 3 banners current goes 0→1→2→0 and next becomes 2, 0 and 1 in
                // turn.
                this._currentRawImageIndex++;
                if (this._currentRawImageIndex == _maxRawImageCount)
                {
                    this._currentRawImageIndex = 0;
                }

                if (this._currentRawImageIndex < (_maxRawImageCount - 1))
                {
                    this._nextRawImageIndex = this._currentRawImageIndex + 1;
                }
                else
                {
                    this._nextRawImageIndex = 0;
                }

                // With a single banner both indices would be 0, and next is set to -1 instead.
                if (_currentRawImageIndex == 0 && _nextRawImageIndex == 0)
                {
                    _nextRawImageIndex = -1;
                }

                // The title follows the banner that just became current.
                SetLabel(text.gameObject, "TitleText", _bannars[_currentRawImageIndex].title, -1);

                ResetButtonData();
            }
        }
    }
}
