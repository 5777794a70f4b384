/*
 * Marks which PatternItem matches a given 3D type and model type by showing the HoverImage of each
 * matching child and hiding it on the others. The model type defaults to Mode_Sphere360.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DorvaRo
{
    public class PattrenComponent : PopComponent
    {
        public PattrenComponent()
        {
        }
        private List<PatternItem> _patternList;
        public void SetPattern(Video3DType video3DType, VideoModelType videoModelType = VideoModelType.Mode_Sphere360)
        {
            if (_patternList == null)
            {
                // Children are collected once, on the first call; items added afterwards are not
                // included.
                _patternList = new List<PatternItem>(transform.GetComponentsInChildren<PatternItem>());
            }
            for (int i = 0; i < _patternList.Count; i++)
            {
                string[] strs = _patternList[i].Param.Split(';');
                // Each Param is parsed the same way as in PatternItem.Show; if two items carry
                // equal Params, both are shown as selected.
                if (((Video3DType)Enum.Parse(typeof(Video3DType), strs[0])).Equals(video3DType) && ((VideoModelType)Enum.Parse(typeof(VideoModelType), strs[1])).Equals(videoModelType))
                {
                    _patternList[i].SelectItemState(true);
                }
                else
                {
                    _patternList[i].SelectItemState(false);
                }
            }
        }
    }
}
