/*
 * Marks which decode option matches a given player type: the item whose Param names that
 * BFPlayerType gets its hover image shown, and every other item has it hidden.
 */
using AlvoMex;

using System;

using System.Collections.Generic;



namespace DorvaRo

{

    public class DecodeComponent : PopComponent

    {

        private OLVideoPlayerManager _videoPlayerManager;



        private List<DecodeItem> _decodeList;



        /// <summary>

        /// 选项卡的选中状态，仿单选

        /// </summary>

        public void SetDecode(BFPlayerType playerType)

        {

            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;



            // The child list is gathered once, on the first call, and reused afterwards.
            if (null == _decodeList)

            {

                _decodeList = new List<DecodeItem>(transform.GetComponentsInChildren<DecodeItem>());

            }



            for (int i = 0; i < _decodeList.Count; i++)

            {

                // Param is parsed with Enum.Parse, so a Param that names no BFPlayerType member
                // throws.
                if (((BFPlayerType)Enum.Parse(typeof(BFPlayerType), _decodeList[i].Param)).Equals(playerType))

                {

                    _decodeList[i].SelectItemState(true);

                }

                else

                {

                    _decodeList[i].SelectItemState(false);

                }

            }

        }



    }

}
