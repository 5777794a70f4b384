/*
 * Imitates a player without decoding any video. Play ignores its arguments and runs a timed
 * sequence: it fires the first-frame and subtitle callbacks, shows a texture from Resources on the
 * current screen and moves the reported position. Queries return fixed values, and Seek only
 * stores the position and reports completion at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AlvoMex
{
    public class BFEditorPlayer : IBPlayer
    {
        /// <summary>
        /// Position returned by GetSeekPosition; only DelayStart and Seek change it.
        /// </summary>
        int curSeekPos = 0;
        private void Awake()
        {

        }

        protected override void CreatePlayer()
        { 
        }

        public override void DestoryPlayer()
        {
            
        }

        public override void Play(string path, int startTime, bool rootDict = true, bool isAutoStart = true)
        {
            TestLoad();
            StartCoroutine(DelayStart());
        }

        private void TestLoad()
        {
        }

        /// <summary>
        /// Steps run one second apart. First the first-frame callback fires, then the subtitle
        /// callback fires and texture "1" from Resources is shown at 1024x512, and last the
        /// position becomes 2000.
        /// </summary>
        IEnumerator DelayStart()
        {
            yield return new WaitForSeconds(1.0f);
            if (OnVideoFirstFrameReadyCallBack != null)
                OnVideoFirstFrameReadyCallBack();

            yield return new WaitForSeconds(1.0f);
            if (OnSubtitleCallBack != null)
                OnSubtitleCallBack();

            Texture2D tex = Resources.Load("1") as Texture2D;
            BFScreenManager.CurrentScreen.SetTexture(tex);
            BFScreenManager.CurrentScreen.Resize(1024, 512);

            yield return new WaitForSeconds(1.0f);
            curSeekPos = 2000;
        }
        #region used in development
        public override string GetVideoDetialInfo()
        {
            // JSON with five stream entries, each holding an index and a handler_name.
            string str = "{\"streams\":[{\"index\":\"1\",\"handler_name\":\"SoundHandler\"},{\"index\":\"2\",\"handler_name\":\"default\"},{\"index\":\"3\",\"handler_name\":\",TESTTESTTEST,TESTTESTTESTTEST,TEST\"},{\"index\":\"4\",\"handler_name\":\"SoundHandler\"},{\"index\":\"5\",\"handler_name\":\"ch\"}]}";
            return str;
        }
        /// <summary>
        /// Clears the shared subtitle list and fills it with four entries with empty paths, each
        /// named by a fixed prefix plus 0 to 3.
        /// </summary>
        public override void InitSubTitle()
        {
            base.InitSubTitle();
            List<SubTitleUtils.SubTitleData> pSubData = SubTitleUtils.Instance.GetSubTitleList();
            pSubData.Clear();
            for (int i = 0; i < 4; i++)
            {
                SubTitleUtils.SubTitleData pData = new SubTitleUtils.SubTitleData();
                pData.name = "字幕" + i.ToString();
                pData.path = string.Empty;
                pSubData.Add(pData);
            }
        }
        #endregion

        #region slice
        public override int[] GetSliceQualitys()
        {
            int[] pArr = null;
            pArr = new int[] { 1400000, 2500000 };
            return pArr;
        }

        public override void SetSliceQuality(int quality)
        {
            Debug.Log(">SetSliceQuality : " + quality);
        }
        #endregion
        public override void Pause()
        {
 
        }
        public override void Resume()
        {

        }

        public override void Stop()
        {

        }

        public override int GetDuration()
        {
            return 1000000;
        }

        public override int GetSeekPosition()
        {
            return curSeekPos;
        }

        public override void Seek(int iSeek)
        {
            // The completion callback fires synchronously inside Seek.
            curSeekPos = iSeek;
            if (OnSeekComplateCallBack != null)
                OnSeekComplateCallBack();
        }
    }
}
