/*
 * Shows a carousel of pictures that slides a new image in from the left at fixed intervals.
 * CreateBannar reuses or clones the rawImage template for each BannarData and hides spare images
 * by shrinking them to zero size. It starts RunCor when there is more than one picture. RunCor
 * moves the current and next images right together until the next reaches x 0, then advances both
 * indices with wraparound and raises OnSwitch. Clicks report the data at the current index through
 * Onclick; OnDisable stops the loop and OnEnable restarts it from a reset layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DorvaRo;

namespace DorvaRo
{
public class UIBannar : MonoBehaviour
{
    public BFRawImage rawImage;
    public float interval;
    public float itemMoveDuration; 

    public class BannarData
    {
        public string picUrl;
        public System.Object eventObj;
    }

    public Action<BannarData> Onclick;
    public Action<int> OnSwitch;

    /// <summary>
    /// Both indices point into _rawImageList; the next image is the one that slides in.
    /// </summary>
    private int _currentRawImageIndex = 0;
    private int _nextRawImageIndex = 1;
    private Vector2 _rawIamgeInitPos = Vector2.zero;
    /// <summary>
    /// Start x of the incoming image: one image width plus a 20-unit gap to the left, set in
    /// CreateBannar.
    /// </summary>
    private float _nextX;
    /// <summary>
    /// Number of banners in the current data; _rawImageList can hold more entries left over from an
    /// earlier, longer list.
    /// </summary>
    private int _maxRawImageCount = 1;
    private List<RectTransform> _rawImageList = new List<RectTransform>();
    private UtilsView m_utilsView;
    private BannarData[] m_data;
    private Coroutine loopCoroutine;
    private bool _isStart = false;
    private Vector2 _scale = new Vector2(0f,0f);
    /// <summary>
    /// Makes the first slide after CreateBannar start without waiting for interval.
    /// </summary>
    private bool _firstRun = false;

    public void Start()
    {
        // The guard lets CreateBannar call Start before Unity does without repeating the setup.
        if (_isStart)
        {
            return;
        }
        if (this.m_utilsView == null)
        {
            // m_utilsView is used only to call AddTexture.
            this.m_utilsView = this.gameObject.AddComponent<UtilsView>();
        }
        _isStart = true;
        RectTransform rectTransform = rawImage.GetComponent<RectTransform>();
        // The template's position and size are captured once; every image is reset to them.
        this._rawIamgeInitPos = rectTransform.anchoredPosition;
        this._scale = rectTransform.sizeDelta;
    }

    public void OnEnable()
    {
        // OnDisable may have stopped RunCor mid-slide, so the current image is put back and the
        // next one collapsed before restarting.
        if (this.m_data != null && _maxRawImageCount > 1)
        {
            _rawImageList[_currentRawImageIndex].anchoredPosition = _rawIamgeInitPos;
            _rawImageList[_currentRawImageIndex].sizeDelta = _scale;
            _rawImageList[_nextRawImageIndex].sizeDelta = new Vector2(0, 0);
            this.loopCoroutine = StartCoroutine(RunCor());
        }
    }

    public void OnDisable()
    {
        if (loopCoroutine != null)
        {
            StopCoroutine(this.loopCoroutine);
        }
    }

    private void OnBannarClick()
    {
        var index = this._currentRawImageIndex;
        // The bounds check keeps the index within the current data before it is read.
        if (this.Onclick != null && this.m_data != null && index > -1 && index < this.m_data.Length)
        {
            this.Onclick(this.m_data[index]);
        }
    }

    private IEnumerator MaskSetCor()
    {
        yield return 0;
        if (!SettingController.isMaskOpen)
        {
            this.gameObject.GetComponent<Mask>().enabled = false;
        }
    }

    public void CreateBannar(BannarData[] bannars)
    {
        this.m_data = bannars;
        Start();
        if (loopCoroutine != null)
        {
            StopCoroutine(this.loopCoroutine);
        }
        this._currentRawImageIndex = 0;
        this._nextRawImageIndex = 1;
        var rImage1 = rawImage.GetComponent<RectTransform>();
            
        for (int i = 0; i < bannars.Length; i++)
        {
            #region Create or Active
            // The template becomes entry 0 the first time; later calls reach it through the else
            // branch as _rawImageList[0].
            if (i == 0 && _rawImageList.Count == 0)
            {
                this.m_utilsView.AddTexture(rawImage.gameObject, bannars[i].picUrl);
                rImage1.sizeDelta = _scale;
                rImage1.anchoredPosition = _rawIamgeInitPos;
                _rawImageList.Add(rImage1);
                BFButton button = rawImage.gameObject.GetComponent<BFButton>();
                if (button != null)
                {
                    button.onClick = OnBannarClick;
                } 
            }
            else 
            {
                RectTransform rImage = null;
                if (i < _rawImageList.Count)
                {
                    rImage = _rawImageList[i];
                    if (!rImage.gameObject.activeInHierarchy)
                    {
                        rImage.gameObject.SetActive(true);
                    }
                }
                else 
                {
                    // Extra images are clones of the template and get the same click handler.
                    var temp = MonoBehaviour.Instantiate<BFRawImage>(rawImage);
                    rImage = temp.GetComponent<RectTransform>();
                    _rawImageList.Add(rImage);
                    BFButton button = temp.gameObject.GetComponent<BFButton>();
                    if (button != null)
                    {
                        button.onClick = OnBannarClick;
                    }
                }
                rImage.name = "Bannar" + i;
                rImage.SetParent(rawImage.transform.parent, false);
                // Example: an image width of 400 gives -420.
                this._nextX = _scale.x * -1f - 20f;
                rImage.SetAsFirstSibling();
                // Only the first banner is visible; the others are collapsed to zero size rather
                // than deactivated.
                if (i != 0)
                {
                    rImage.sizeDelta = new Vector2(0, 0);
                }
                else 
                {
                    rImage.sizeDelta = _scale;
                }
                rImage.anchoredPosition = _rawIamgeInitPos;
                this.m_utilsView.AddTexture(rImage.gameObject, bannars[i].picUrl);
            }
            #endregion
        }
        this._maxRawImageCount = bannars.Length;
        // Entries left over from a longer earlier list are collapsed so they stay out of view.
        for (int i = bannars.Length; i < _rawImageList.Count; i++)
        {
            _rawImageList[i].sizeDelta = new Vector2(0, 0);
        }
        _firstRun = true;
        if (this.gameObject.activeInHierarchy)
        {
            if (_maxRawImageCount > 1)
            {
                this.loopCoroutine = StartCoroutine(RunCor());
            }
        }
    }

    /// <summary>
    /// Destroys every clone but keeps the template, and empties the list so the next CreateBannar
    /// adds the template again at index 0.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _rawImageList.Count; i++)
        {
            if (_rawImageList[i].gameObject != rawImage.gameObject)
            {
                Destroy(_rawImageList[i].gameObject);
            }
        }
        _rawImageList.Clear();
    }

    public IEnumerator RunCor()
    {
        while (true)
        {
            if (_firstRun)
            {
                _firstRun = false;
            }
            else
            {
                yield return new WaitForSeconds(interval);
            }

            float time = 0f;

            this.gameObject.GetComponent<Mask>().enabled = true;
            if (!_rawImageList[_nextRawImageIndex].gameObject.activeInHierarchy)
            {
                _rawImageList[_nextRawImageIndex].gameObject.SetActive(true);
            }
            _rawImageList[_nextRawImageIndex].sizeDelta = _scale;
            _rawImageList[_nextRawImageIndex].anchoredPosition = new Vector2(this._nextX, _rawImageList[_nextRawImageIndex].anchoredPosition.y);
            while (true)
            {
                _rawImageList[_nextRawImageIndex].SetSiblingIndex(_rawImageList[_currentRawImageIndex].GetSiblingIndex());
                time += Time.deltaTime;
                yield return 0;
                // Moves |_nextX| every itemMoveDuration seconds. Example: _nextX -420 and
                // itemMoveDuration 0.5 give 840 units per second, about 14 per frame at 60 fps, so
                // a slide takes about half a second.
                var addx = Time.deltaTime / itemMoveDuration * Mathf.Abs(this._nextX);
                _rawImageList[_currentRawImageIndex].anchoredPosition += new Vector2(addx, 0);
                _rawImageList[_nextRawImageIndex].anchoredPosition += new Vector2(addx, 0);
                // Once the incoming image passes 0, both are snapped to 0 and the outgoing one is
                // collapsed to zero size.
                if (_rawImageList[_nextRawImageIndex].anchoredPosition.x > 0)
                {
                    _rawImageList[_currentRawImageIndex].anchoredPosition = new Vector2(0f, _rawImageList[_currentRawImageIndex].anchoredPosition.y);
                    _rawImageList[_nextRawImageIndex].anchoredPosition = new Vector2(0f, _rawImageList[_nextRawImageIndex].anchoredPosition.y);
                    _rawImageList[_currentRawImageIndex].sizeDelta = new Vector2(0 ,0);
                    break;
                }
            }
            this.gameObject.GetComponent<Mask>().enabled = false;

            // Example with three banners: current 1 becomes 2 with next 0; current 2 wraps to 0
            // with next 1.
            _currentRawImageIndex++;
            if (_currentRawImageIndex == _maxRawImageCount)
            {
                _currentRawImageIndex = 0;
            }
            if (_currentRawImageIndex < _maxRawImageCount - 1)
            {
                _nextRawImageIndex = _currentRawImageIndex + 1;
            }
            else 
            {
                _nextRawImageIndex = 0;
            }

            // Reached only when _maxRawImageCount is 1 or less, where current and next would be
            // the same image; next is then set to -1.
            if (_currentRawImageIndex == 0 && _nextRawImageIndex == 0)
            {
                _nextRawImageIndex = -1;
            }

            if (this.OnSwitch != null)
            {
                this.OnSwitch(this._currentRawImageIndex);
            }
        }
    }
        
    private class UtilsView : BaseView
    {

    }
}
}
