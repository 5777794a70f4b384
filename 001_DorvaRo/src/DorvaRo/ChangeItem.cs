/*
 * A pop-up item that, when shown, runs the controller's change callback and then asks the notifier
 * to close the settings view and open the video player with the controller's current video name
 * and URL.
 */
using AlvoMex;



namespace DorvaRo

{

    public class ChangeItem : PopItem

    {

        private OLVideoPlayerManager _videoPlayerManager;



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



            // With this Param the item only does the base show work; no callback runs and no
            // notifications are sent.
            if (Param.Equals("OpenPanoramaVideoPlayView"))

            {

                return;

            }



            if (_playViewDataController.ChangeCallback != null)

            {

                _playViewDataController.ChangeCallback();

            }



            LocalVideoVO _localVideoVO = new LocalVideoVO();

            _localVideoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);

            _localVideoVO.mVideoData.name = _playViewDataController.VideoParameter.Name;

            _localVideoVO.mVideoData.videoPath = _playViewDataController.VideoParameter.Url;

            


            // The close notification goes out before the open request that carries the video data.
            App.Notifier.SendNotification("CloseSettingView");



            App.Notifier.SendNotification("OpenVideoPlayView", _localVideoVO);

        }

    }

}
