/*
 * Builds the primary side line from a filter dictionary and connects it and the secondary lines to
 * a shared resize callback. The callback sizes a background rect to fit the lines. When the
 * background panel loses focus, every secondary line is cleared, its fill emptied and it is
 * hidden, and the background collapses to zero width. The focus handler exists only after SetData
 * has run.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFSideLineContainer : BFSelectablePanel
    {
        public BFSideLine sideLine;
        public List<BFSideLine> sideLines = new List<BFSideLine>();
        public RectTransform backImage;
        /// <summary>
        /// The primary line's index data is reset before re-initialising, and it receives the key
        /// count and the keys in dictionary order, starting at 0. Secondary lines only get their
        /// index data cleared and the callback.
        /// </summary>
        public void SetData(Dictionary<RightFilterData, List<RightFilterData>> dic, string url)
        {
            sideLine._indexDic.Clear();
            sideLine.ResetData();
            sideLine.InitData(dic, url);
            sideLine.Init(dic.Count, new List<RightFilterData>(dic.Keys), 0);

            for(int i = 0; i < sideLines.Count;i ++)
            {
                sideLines[i].resetBackImageAction = new Action(ResetBackImage);

                sideLines[i]._indexDic.Clear();
            }
            sideLine.resetBackImageAction = new Action(ResetBackImage);
            // backImage must carry a BFSelectablePanel. Assigning lostFocus replaces any earlier
            // handler, so only the latest call's handler is active.
            BFSelectablePanel panel = backImage.GetComponent<BFSelectablePanel>();
            panel.lostFocus = () =>
            {
                backImage.sizeDelta = new Vector2(0, backImage.sizeDelta.y);

                for (int i = 0; i < sideLines.Count; i++)
                {
                    sideLines[i].Clear();
                    if(sideLines[i].bfImage != null)
                    {
                        // Zeroes the fill and marks the image dirty so it redraws empty.
                        sideLines[i].bfImage.fillAmount = 0;
                        sideLines[i].bfImage.SetAllDirty();
                    }
                    sideLines[i].gameObject.SetActive(false);
                }
                backImage.sizeDelta = new Vector2(0, backImage.sizeDelta.y);
            };
        }

        /// <summary>
        /// Width is rebuilt from zero each time: the primary line always counts, and each secondary
        /// line counts only if it is active in the hierarchy. Example: primary 200+10 plus one
        /// active secondary 150+10 gives 370.
        /// </summary>
        private void ResetBackImage()
        {
            backImage.sizeDelta = new Vector2(0, backImage.sizeDelta.y);
            backImage.sizeDelta = new Vector2(backImage.sizeDelta.x + sideLine.targetWidth + sideLine.sideSpace, backImage.sizeDelta.y);
            for (int i = 0; i < sideLines.Count; i++)
            {
                if (sideLines[i].gameObject.activeInHierarchy)
                {
                    backImage.sizeDelta = new Vector2(backImage.sizeDelta.x + sideLines[i].targetWidth + sideLines[i].sideSpace, backImage.sizeDelta.y);
                    backImage.GetComponent<BFImage>().SetAllDirty();
                }
            }
        }
    }
}
