/*
 * Fills a home detail panel from an array of list items, choosing between a banner layout and a
 * normal grid layout. Start collects the buttons under the BannerRoot and NormalRoot children once
 * and blanks their titles. SetItemsContent calls Start itself, so it works even if Unity has not
 * run Start yet. For each item it binds a click method, then either hands banner data to the
 * bannar component or puts the title and picture on the button. Afterwards unused slots are
 * hidden, and the separate more button is shown only when some item has type -1.
 */
using System;
using Horizon;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using DorvaRo;
namespace DorvaRo
{
    public class HomeDetailsView : BaseView
    {
        /// <summary>
        /// Guards Start so the child scan runs at most once, whichever of Unity or SetItemsContent
        /// calls it first.
        /// </summary>
        private bool _isStart = false;
        /// <summary>
        /// Buttons found under BannerRoot, in child order; item i of the incoming array is drawn in
        /// slot i.
        /// </summary>
        private List<BFButton> _bannerContentItems = new List<BFButton>();
        /// <summary>
        /// Buttons found under NormalRoot, used when the first item has no banner and its
        /// layout_type is not "2-2".
        /// </summary>
        private List<BFButton> _normalContentItems = new List<BFButton>();
        /// <summary>
        /// Found by the exact name MoreContentItem; any item whose type is -1 is drawn here instead
        /// of in a list slot.
        /// </summary>
        BFButton _moreBtn = null;
        public BFRawImage rawImage;
        public BFBannar bannar;
        private Transform _normalRootTrans;
        private Transform _bannerRootTrans;
        public override void ViewBind()
        {
            base.ViewBind();
            this.RegisterAction(typeof(HomeDetailsViewAction).Name);
        }
        public void Start()
        {
            if (_isStart)
            {
                return;
            }
            _isStart = true;
            // A non-empty banner list means the children were already collected, and scanning
            // again would add them twice.
            if (_bannerContentItems.Count != 0)
            {
                return;
            }

            _moreBtn = Util.GetObjectExactMatch(gameObject,"MoreContentItem").GetComponent<BFButton>();
            _bannerRootTrans = transform.FindChild("BannerRoot");
            foreach (Transform child in _bannerRootTrans)
            {
                BFButton btn = child.GetComponent<BFButton>();
                if (btn != null)
                {
                    _bannerContentItems.Add(btn);
                    // Titles start empty so no slot shows stale text before data is bound.
                    SetLabel(btn.gameObject, "TitleText", string.Empty);
                }
            }
            _normalRootTrans = transform.FindChild("NormalRoot");
            foreach (Transform child in _normalRootTrans)
            {
                BFButton btn = child.GetComponent<BFButton>();
                if (btn != null)
                {
                    _normalContentItems.Add(btn);
                    SetLabel(btn.gameObject, "TitleText", string.Empty);
                }
            }
        }

        public void SetItemsContent(CommonListItemVO[] vos)
        {
            Start();

            // Runs before the null check, so even a null array goes through this step.
            ClearTextureMemeory();

            if (vos == null)
            {
                Debug.LogError("vos is null !");
                return;
            }
            // Banner layout is the default, and an empty array keeps it. Normal layout is chosen
            // only when the first item's banner is null or empty and its layout_type is not "2-2".
            // Example: a first item with no banner and layout_type "3-3" picks normal; the same
            // item with "2-2" stays in banner layout.
            bool isShowMore = false;
            bool isBannerLayout = true;
            if (vos.Length > 0)
            {
                if (vos[0].banner == null || vos[0].banner.Length == 0)
                {
                    if (vos[0].layout_type != "2-2")
                    {
                        isBannerLayout = false;
                    }
                }
            }

            List<BFButton> contentItems = null;

            if (isBannerLayout)
            {
                contentItems = _bannerContentItems;
                _normalRootTrans.gameObject.SetActive(false);
                _bannerRootTrans.gameObject.SetActive(true);
            }
            else
            {
                contentItems =_normalContentItems;
                _bannerRootTrans.gameObject.SetActive(false);
                _normalRootTrans.gameObject.SetActive(true);
            }

           

            for (int i = 0; i < vos.Length; i++)
            {
                BFButton btn = null;

                // The type string is parsed as an integer. The value -1 marks the more item, which
                // uses _moreBtn whatever its index.
                if (int.Parse(vos[i].type) == -1)
                {
                    isShowMore = true;
                    btn = _moreBtn;
                    
                }
                else if (i >= contentItems.Count)
                {
                    // Items past the slot count are logged and skipped, unless they are the more
                    // item handled above.
                    Debug.LogError("vos.length = " + vos.Length + " is more than _contentItems.Count = " + contentItems.Count);
                    if (int.Parse(vos[i].type) != -1)
                    {
                        continue;
                    }
                }
                else
                {
                    btn = contentItems[i];
                }

                // Slots hidden by an earlier call are switched back on before being rebound.
                if (!btn.gameObject.activeInHierarchy)
                {
                    btn.gameObject.SetActive(true);
                }
                // Listeners get the button and its item through this notification before the click
                // method is bound.
                App.Notifier.SendNotification("CheckButtonFunction", new object[] { btn.gameObject, vos[i] });
                // Ranking and ThyStraBook types send both the button and its DetailBtn child to
                // ListViewCenterProcess. Other real items go to DetailViewCenterProcess, and the
                // more item binds only the button itself to ListViewCenterProcess.
                if (int.Parse(vos[i].type) == (int)BasicConstant.NavType.AppRanking || int.Parse(vos[i].type) == (int)BasicConstant.NavType.GameRanking || int.Parse(vos[i].type) == (int)BasicConstant.NavType.ThyStraBook)
                {
                    SetBtnClickMethod("DetailBtn", btn.gameObject, "ListViewCenterProcess", vos[i]);
                    SetBtnClickMethod(btn.gameObject, "ListViewCenterProcess", vos[i]);
                }
                else if (int.Parse(vos[i].type) != -1)
                {
                    SetBtnClickMethod(btn.gameObject, "DetailViewCenterProcess", vos[i]);
                    SetBtnClickMethod("DetailBtn", btn.gameObject, "DetailViewCenterProcess", vos[i]);
                    
                }
                else
                {
                    SetBtnClickMethod(btn.gameObject, "ListViewCenterProcess", vos[i]);
                }

                
                // An item with its own banner array feeds the bannar component at index i. In
                // banner layout, a first item without a banner is wrapped as a one-element banner.
                // Otherwise the button shows the title and picture, but only if it has a
                // ContentItem component.
                if (vos[i].banner != null && vos[i].banner.Length !=0)
                {
                    bannar.CreateBannar(vos[i].banner, i);
                }
                else if (i == 0 && isBannerLayout)
                {
                    bannar.CreateBannar(new CommonListItemVO[] { vos[i] }, i);
                }
                else if (btn.GetComponent<ContentItem>() != null)
                {
                    // Three fixed title strings are replaced with an empty title before display.
                    if (vos[i].title == "游戏下载榜" || vos[i].title == "新游榜" || vos[i].title == "畅销软件榜")
                    {
                        vos[i].title = string.Empty;
                    }
                    SetLabel(btn.gameObject, "TitleText", vos[i].title, 8);

                    var showImage = GetChild("ShowImage", btn.gameObject);
                    // The picture is requested only when the button has a ShowImage child.
                    if (showImage)
                    {
                        AddTexture("ShowImage", btn.gameObject, vos[i].pic_url);
                    }
                }
            }
            // endIndex is the first slot to hide. Banner layout keeps at most 6 slots, or 5 when
            // the more item takes one entry, and normal layout keeps at most 9. Example: 8 items
            // in banner layout with a more item gives Clamp(7, 0, 5) = 5, so slots 5 and up are
            // hidden.
            int endIndex = vos.Length;
            if (isBannerLayout)
            {
                if (isShowMore)
                {
                    endIndex = Mathf.Clamp(vos.Length - 1, 0, 5);
                }
                else
                {
                    endIndex = Mathf.Clamp(vos.Length, 0, 6);
                }
            }
            else
            {
                endIndex = Mathf.Clamp(isShowMore ? vos.Length - 1 : vos.Length, 0, 9);
            }


            for (int i = endIndex; i < contentItems.Count; i++)
            {
                // The more button is skipped here because its visibility is set just below.
                if (contentItems[i].gameObject.activeInHierarchy && contentItems[i] != _moreBtn)
                {
                    contentItems[i].gameObject.SetActive(false);
                }
            }

            if (isShowMore)
            {
                _moreBtn.gameObject.SetActive(true);
            }
            else
            {
                _moreBtn.gameObject.SetActive(false);
            }
            
        }

    }  
}
