/*
 * Display-mode option whose Param holds a Video3DType name and a VideoModelType name separated by
 * ';'. A click collapses the popup and stores both parsed values in the shared VideoParameter. It
 * then sends a PanoramaVideoPlayCreateSphere notification carrying them as ints and sets the
 * player's screen mode from the 3D type.
 */
using System;
using UnityEngine;
namespace DorvaRo
{
    public class PatternItem : PopItem
    {
        private PlayViewDataController _playViewDataController;
        private OLVideoPlayerManager _videoPlayerManager;
        public PatternItem()
        {

        }
        protected override void OnLoad()
        {
            base.OnLoad();
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _videoPlayerManager = _playViewDataController.VideoPlayerManager;
        }
        protected override void Show()
        {
            base.Show();
            string[] strs = Param.Split(';');
            // Param needs both parts, each an exact member name, or Enum.Parse or the array index
            // throws.
            _playViewDataController.VideoParameter.Video3DType = (Video3DType)Enum.Parse(typeof(Video3DType), strs[0]);
            _playViewDataController.VideoParameter.VideoModelType = (VideoModelType)Enum.Parse(typeof(VideoModelType), strs[1]);
            App.Notifier.SendNotification("PanoramaVideoPlayCreateSphere", (int)_playViewDataController.VideoParameter.Video3DType, (int)_playViewDataController.VideoParameter.VideoModelType);
            _videoPlayerManager.SetScreenMode(_playViewDataController.VideoParameter.Video3DType);
        }
        public void SelectItemState(bool isActive)
        {
            // FindChild searches direct children only; an item without a HoverImage child is left
            // unchanged.
            if (transform.FindChild("HoverImage"))
            {
                transform.FindChild("HoverImage").gameObject.SetActive(isActive);
            }
        }
    }
}
