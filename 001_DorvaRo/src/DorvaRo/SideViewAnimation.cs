/*
 * Animates a curved side panel that grows when its background raycast area gains focus and shrinks
 * when focus is lost. Show and Hide tween the transform scale between startSize and endSize and
 * resize the raycast rect. They also move the Image fillAmount: when the mask setting is on,
 * coroutines step it frame by frame and fade in two rows of items; otherwise it is set at once.
 * Until SetAvalableItemCount is called, the count and the target fill are both 0. That count
 * limits which entries of items1, items2 and items3 any method touches. A shared _isShowing flag
 * lets a newer show or hide coroutine end an older one.
 */
using System.Collections.Generic;
using CurvedUI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using DorvaRo;

namespace DorvaRo
{
public class SideViewAnimation : MonoBehaviour {

    public float startSize;
    public float endSize;
    public float sizeDuration;
    public float startFillAmount;
    public float endFillAmount;
    public float fillAmountDuration;
    public float itemColorDuration;

    /// <summary>
    /// Fill amounts past which the first and second item rows start fading in during
    /// ShowFillAmountCor.
    /// </summary>
    public float precent1;
    public float precent2;

    public BFImage backgroundRaycast;
    public BFImage bg;
    public bool isLeft;
    public RectTransform flap;

    public List<BFImage> items1 = new List<BFImage>();
    public List<BFImage> items2 = new List<BFImage>();
    public List<BFButton> items = new List<BFButton>();
    /// <summary>
    /// Image components of the buttons in items, in the same order, collected once when the list is
    /// first empty.
    /// </summary>
    private List<BFImage> items3 = new List<BFImage>();

    public Horizon.Action moveFinishCallback;

    private Image _image;
    private CurvedUIVertexEffect _curvedUIVertexEffect;
    private Tweener _showScaleTweener;
    private Tweener _hideScaleTweener;
    /// <summary>
    /// Set true by ShowFillAmountCor and false by HideFileAmountCor; each coroutine's loop checks
    /// it, so starting the opposite animation ends the running one.
    /// </summary>
    private bool _isShowing = false;

    //中比例开启位置动画
    private bool _action1Finish = false;
    //完全开启位置动画
    private bool _action2Finish = false;

   
    private RectTransform _rectRaycast;
    private RectTransform _rectBG;

    private BFSelectablePanel _raycastBFSelectable;

    private float _maxWidth; //最大宽度
    private float _rectRaycastWidth; //对应可用应用
    private BFImage _flapImage;
    /// <summary>
    /// A row item is used only while its index plus an offset stays below this count: plus 4 for
    /// items1, plus 8 for items2, no offset for items3. For example, 10 allows items1[0..5],
    /// items2[0..1] and items3[0..9].
    /// </summary>
    private int _avalableItemCount = 0;

    /// <summary>
    /// Target fill used by Show, chosen by SetAvalableItemCount.
    /// </summary>
    private float _endFillAmount;

    private Mask _mask;

    public void OnEnable()
    {
        // The flap image is looked up once and reused. Here the flap goes first in sibling order
        // with raycasts off; SetDisable reverses both.
        if (_flapImage == null)
        {
            _flapImage = flap.GetComponent<BFImage>();
        }
        flap.SetAsFirstSibling();
        this._flapImage.raycastTarget = false;
        _image = this.GetComponent<Image>();
        _curvedUIVertexEffect = this.GetComponent<CurvedUIVertexEffect>();
        _curvedUIVertexEffect.CurvingRequired = true;

        // Built only when empty, so later enables reuse the same list.
        if (items3.Count == 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                BFImage bfImage = items[i].GetComponent<BFImage>();
                items3.Add(bfImage);
            }
        }

        // Component lookups and focus handlers are wired only once: gaining focus calls Show and
        // losing it calls Hide.
        if (_rectRaycast == null)
        {
            _rectRaycast = this.backgroundRaycast.GetComponent<RectTransform>();
            _rectBG = this.bg.GetComponent<RectTransform>();
            _raycastBFSelectable = this.backgroundRaycast.GetComponent<BFSelectablePanel>();
            _raycastBFSelectable.lostFocus = this.Hide;
            _raycastBFSelectable.getFocus = Show;
        }
        // The background starts fully transparent; Show fades it to alpha 1 over 0.2 s.
        this.backgroundRaycast.color = new Color(backgroundRaycast.color.r, backgroundRaycast.color.g, backgroundRaycast.color.b, 0);
        // The Mask is fetched and disabled one frame later; the fill coroutines enable it only
        // while they run.
        StartCoroutine(SetMaskCor());

        // Runs on the first enable only. The designed raycast width is kept as the maximum, then
        // the rect is narrowed to the background width. Items start transparent when the mask
        // setting is on, because ShowFillAmountCor fades them in. Otherwise they start opaque,
        // because ShowFillAmount only activates them.
        if (_maxWidth == 0)
        {
            this._rectRaycastWidth = _rectRaycast.sizeDelta.x;
            this._maxWidth = _rectRaycast.sizeDelta.x;
            this._rectRaycast.sizeDelta = new Vector2(this._rectBG.sizeDelta.x, this._rectRaycast.sizeDelta.y);
            if (SettingController.isMaskOpen)
            {
                for (int i = 0; i < items1.Count; i++)
                {
                    items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 0);
                }
                for (int i = 0; i < items2.Count; i++)
                {
                    items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 0);
                }
            }
            else
            {
                for (int i = 0; i < items1.Count; i++)
                {
                    items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 1f);
                }
                for (int i = 0; i < items2.Count; i++)
                {
                    items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 1f);
                }
            }
        }
    }

    public void OnDisable()
    {
        // Returns the panel to its closed layout: narrow raycast rect, start fill, and every row
        // item inactive regardless of the item count.
        this._rectRaycast.sizeDelta = new Vector2(this._rectBG.sizeDelta.x, this._rectRaycast.sizeDelta.y);
        this._image.fillAmount = this.startFillAmount;
        for (int i = 0; i < items1.Count; i++)
        {
            items1[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < items2.Count; i++)
        {
            items2[i].gameObject.SetActive(false);
        }
    }

    private IEnumerator SetMaskCor()
    {
        yield return 0;
        _mask = this.gameObject.GetComponent<Mask>();
        _mask.enabled = false;
    }

    public void SetDisable()
    {
        if (_flapImage == null)
        {
            _flapImage = flap.GetComponent<BFImage>();
        }
        // As last sibling the flap is drawn above the other children, and with raycastTarget on it
        // receives pointer events ahead of them.
        flap.SetAsLastSibling();
        this._flapImage.raycastTarget = true;
    }

    public void SetAvalableItemCount(int avalableItemCount)
    {
        this._avalableItemCount = avalableItemCount;
        // There are three bands. Up to 4 items keeps the start fill and the background width. 5 to
        // 8 items uses the midpoints. More than 8 uses endFillAmount and _maxWidth. Example: start
        // fill 0.3, end fill 0.9, background width 200 and max width 600 with 6 items give fill
        // 0.6 and width 400.
        if (avalableItemCount <= 4)
        {
            this._endFillAmount = startFillAmount;
            this._rectRaycastWidth = _rectBG.sizeDelta.x;
        }
        else if (avalableItemCount <= 8)
        {
            this._endFillAmount = (endFillAmount + startFillAmount) / 2; ;
            this._rectRaycastWidth = (this._rectBG.sizeDelta.x + this._maxWidth) / 2;
        }
        else
        {
            this._endFillAmount = endFillAmount;
            this._rectRaycastWidth = this._maxWidth;
        }
    }

    public void Show()
    {
        this.backgroundRaycast.raycastTarget = true;
        this.backgroundRaycast.DOColor(new Color(this.backgroundRaycast.color.r, this.backgroundRaycast.color.g, this.backgroundRaycast.color.b, 1f), 0.2f).SetEase(Ease.OutQuad);
        // Stops a running hide tween so two scale tweens do not run at once.
        if (_hideScaleTweener != null && !_hideScaleTweener.IsComplete())
        {
            _hideScaleTweener.Kill();
        }
        var scale = this.transform.localScale.x;
        // The duration is scaled by the distance left, so reversing midway keeps the same speed.
        // Example: sizeDuration 0.3, startSize 1, endSize 1.2 and a current scale of 1.1 give 0.3
        // * 0.1 / 0.2 = 0.15 s.
        var aniTime = sizeDuration * (endSize - scale) / (endSize - startSize);
        _showScaleTweener = this.transform.DOScale(endSize, aniTime).SetEase(Ease.OutQuad);
        // Widens the raycast rect to the width chosen by SetAvalableItemCount.
        this._rectRaycast.sizeDelta = new Vector2(this._rectRaycastWidth, this._rectRaycast.sizeDelta.y);
        if (SettingController.isMaskOpen)
        {
            StartCoroutine(ShowFillAmountCor());
        }
        else
        {
            ShowFillAmount();
        }
    }

    public void Hide()
    {
        // Item raycasts are turned off before the closing animation starts.
        SetBFImagesRaycast(false);
        if (_showScaleTweener != null && !_showScaleTweener.IsComplete())
        {
            _showScaleTweener.Kill();
        }
        var scale = this.transform.localScale.x;
        // Mirrors the show timing: at scale 1.1 with the same values, the hide also takes 0.15 s.
        var aniTime = sizeDuration * (scale - startSize) / (endSize - startSize);
        _hideScaleTweener = this.transform.DOScale(startSize, aniTime).SetEase(Ease.OutQuad);
        this._rectRaycast.sizeDelta = new Vector2(this._rectBG.sizeDelta.x, this._rectRaycast.sizeDelta.y);

       
        if (SettingController.isMaskOpen)
        {
            // StartCoroutine cannot run on an inactive object, so an inactive panel skips the
            // animated hide.
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(HideFileAmountCor());
            }
        }
        else
        {
            HideFileAmount();
        }
    }

    /// <summary>
    /// Immediate path used when the mask setting is off: it jumps to the target fill and activates
    /// the available row items without fading.
    /// </summary>
    private void ShowFillAmount()
    {
        if (this._image != null)
        {
            this._image.fillAmount = this._endFillAmount;
            // The curved vertex effect is marked dirty after every fill change so it follows the
            // new fill.
            this._curvedUIVertexEffect.SetDirty();
            for (int i = 0; i < items1.Count; i++)
            {
                if (i + 4 >= this._avalableItemCount)
                {
                    break;
                }
                var item = items1[i];
                item.gameObject.SetActive(true);
            }
            for (int i = 0; i < items2.Count; i++)
            {
                if (i + 8 >= this._avalableItemCount)
                {
                    break;
                }
                var item = items2[i];
                item.gameObject.SetActive(true);
            }
            SetBFImagesRaycast(true);
        }
    }

    private IEnumerator ShowFillAmountCor()
    {
        this._isShowing = true;
        _action1Finish = false;
        _action2Finish = false;
        _mask.enabled = true;
        if (this._image != null)
        {
            // pre is seconds per unit of fill, so adding deltaTime / pre each frame covers the
            // range in fillAmountDuration. Example: duration 0.5 and a range from 0.3 to 0.9 give
            // pre 0.833; at 60 frames per second each step adds 0.02, about 30 frames.
            var pre = fillAmountDuration / (this._endFillAmount - startFillAmount);
            // Leaves early once HideFileAmountCor clears _isShowing.
            while (this._image.fillAmount < this._endFillAmount && this._isShowing)
            {
                this._image.fillAmount += Time.deltaTime / pre;
                this._curvedUIVertexEffect.SetDirty();
                // Each row fades in once per show, when the fill first passes its threshold; the
                // _action flags stop it repeating on later frames.
                if (!_action1Finish && this._image.fillAmount > precent1)
                {
                    _action1Finish = true;
                    for (int i = 0; i < items1.Count; i++)
                    {
                        if (i + 4 >= this._avalableItemCount)
                        {
                            break;
                        }
                        var item = items1[i];
                        item.gameObject.SetActive(true);
                        item.DOColor(new Color(item.color.r, item.color.g, item.color.b, 1f), this.itemColorDuration).SetEase(Ease.OutQuad);
                    }
                }
                if (!_action2Finish && this._image.fillAmount > precent2)
                {
                    _action2Finish = true;
                    for (int i = 0; i < items2.Count; i++)
                    {
                        if (i + 8 >= this._avalableItemCount)
                        {
                            break;
                        }
                        var item = items2[i];
                        item.gameObject.SetActive(true);
                        item.DOColor(new Color(item.color.r, item.color.g, item.color.b, 1f), this.itemColorDuration).SetEase(Ease.OutQuad);
                    }
                }
                yield return 0;
            }
            // Snaps to the exact target, since the last step can overshoot, and enables raycasts
            // only if no hide interrupted the show.
            if (this._isShowing)
            {
                this._image.fillAmount = this._endFillAmount;
                SetBFImagesRaycast(true);
            }
        }
        _mask.enabled = false;
    }

    private void HideFileAmount()
    {
        // A zero-duration colour tween clears the background alpha at once.
        this.backgroundRaycast.DOColor(new Color(this.backgroundRaycast.color.r, this.backgroundRaycast.color.g, this.backgroundRaycast.color.b, 0f), 0f).SetEase(Ease.OutQuad);
        if (this._image != null)
        {
            this._image.fillAmount = this.startFillAmount;
            this._curvedUIVertexEffect.SetDirty();
            for (int i = 0; i < items1.Count; i++)
            {
                if (i + 4 >= this._avalableItemCount)
                {
                    break;
                }
                items1[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < items2.Count; i++)
            {
                if (i + 8 >= this._avalableItemCount)
                {
                    break;
                }
                items2[i].gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator HideFileAmountCor()
    {
        this.backgroundRaycast.DOColor(new Color(this.backgroundRaycast.color.r, this.backgroundRaycast.color.g, this.backgroundRaycast.color.b, 0f), 0.2f).SetEase(Ease.OutQuad);
        this._isShowing = false;
        if (_mask != null)
        {
            _mask.enabled = true;
        }
        if (this._image != null)
        {
            // Uses the same rate as the show, so a full close also takes fillAmountDuration.
            var pre = fillAmountDuration / (this._endFillAmount - startFillAmount);
            while (this._image.fillAmount > this.startFillAmount && !this._isShowing)
            {
                this._image.fillAmount -= Time.deltaTime / pre;
                this._curvedUIVertexEffect.SetDirty();
                yield return 0;
            }
            // Items are made transparent again so the next animated show can fade them in.
            if (!this._isShowing)
            {
                this._image.fillAmount = this.startFillAmount;
                for (int i = 0; i < items1.Count; i++)
                {
                    if (i + 4 >= this._avalableItemCount)
                    {
                        break;
                    }
                    items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 0f);
                    items1[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < items2.Count; i++)
                {
                    if (i + 8 >= this._avalableItemCount)
                    {
                        break;
                    }
                    items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 0f);
                    items2[i].gameObject.SetActive(false);
                }
            }
        }
        if (_mask != null)
        {
            _mask.enabled = false;
        }
    }

    /// <summary>
    /// Changes only available items. Passing true activates inactive row items; passing false turns
    /// raycasts off but leaves each item active or inactive as it was.
    /// </summary>
    public void SetBFImagesRaycast(bool raycast)
    {

        for (int i = 0; i < items1.Count; i++)
        {
            if (i + 4 >= this._avalableItemCount)
            {
                break;
            }
            items1[i].raycastTarget = raycast;
            if (!items1[i].gameObject.activeInHierarchy)
            {
                items1[i].gameObject.SetActive(raycast);
            }
        }

        for (int i = 0; i < items2.Count; i++)
        {
            if (i + 8 >= this._avalableItemCount)
            {
                break;
            }
            items2[i].raycastTarget = raycast;
            if (!items2[i].gameObject.activeInHierarchy)
            {
                items2[i].gameObject.SetActive(raycast);
            }
        }

        // items3 holds the button images, which the count limits directly, without a row offset.
        for (int i = 0; i < items3.Count; i++)
        {
            if (i >= this._avalableItemCount)
            {
                break;
            }
            items3[i].raycastTarget = raycast;
        }
    }

}
}
