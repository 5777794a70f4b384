/*
 * A pop-up item whose Param names a BFPlayerType: showing it switches the controller's player
 * manager to that type and stores the type on the controller's video parameter.
 */
using AlvoMex;

using System;



namespace DorvaRo

{

    public class DecodeItem : PopItem

    {

        private VideoPlayerManager _videoPlayerManager;



        private PlayViewDataController _playViewDataController;



        protected override void OnLoad()

        {

            base.OnLoad();



            _playViewDataController = Singleton<PlayViewDataController>.Instance;



            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;

        }



        protected override void Show()

        {

            base.Show();



            // Param is parsed at each use; a value naming no BFPlayerType member throws before
            // either change is made.
            _videoPlayerManager.SwitchPlayer((BFPlayerType)Enum.Parse(typeof(BFPlayerType), Param));



            _playViewDataController.VideoParameter.DecodeType = (BFPlayerType)Enum.Parse(typeof(BFPlayerType), Param);

        }



        public void SelectItemState(bool isActive)

        {

            // The hover image is toggled only when a child named HoverImage exists.
            if (transform.FindChild("HoverImage"))

            {

                transform.FindChild("HoverImage").gameObject.SetActive(isActive);

            }

        }

    }

}
