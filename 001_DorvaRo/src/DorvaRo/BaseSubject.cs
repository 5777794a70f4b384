/*
 * Keeps an observer list and a lazily created singleton that passes Android download progress and
 * completion callbacks on to the attached observers. In DownloadProgressSubject, the first Attach
 * subscribes to the AndroidCallback events and asks DownloadService for download info. The Detach
 * that empties the list unsubscribes again. Each progress callback rebuilds
 * downloadProgressDataDic, keyed by res_id, and hands it to every observer's OnUpdate. Completion
 * data goes straight to OnFinish.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
    public class BaseSubjectData
    {

    }

    public class BaseSubject
    {
        /// <summary>
        /// Attach and Detach check Contains first, so an observer appears at most once, and
        /// detaching one that is not in the list does nothing.
        /// </summary>
        protected List<IObserver> _observers = new List<IObserver>();

        public virtual void Attach(IObserver observer)
        {
            if (!_observers.Contains(observer))
            {
                _observers.Add(observer);
            }
        }

        public virtual void Detach(IObserver observer)
        {
            if (_observers.Contains(observer))
            {
                _observers.Remove(observer);
            }
        }

        public virtual void Notify()
        {

        }

    }

    public class DownloadProgressSubject : BaseSubject
    {
        /// <summary>
        /// Holds the latest progress per res_id. It is rebuilt on every progress callback and
        /// passed to each observer as the same dictionary instance.
        /// </summary>
        public Dictionary<string, DownloadingData> downloadProgressDataDic = new Dictionary<string, DownloadingData>(); 

        private static DownloadProgressSubject _instance;
        public static DownloadProgressSubject Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DownloadProgressSubject();
                }
                return _instance;
            }
        }

        private bool _isStartDownload = false;


        public override void Attach(IObserver observer)
        {
            base.Attach(observer);
            // The subscription and the GetDownloadInfo request happen on the first attach, and
            // again on the first attach after Detach has emptied the list.
            if (!_isStartDownload)
            {
                AndroidCallback.Instance.DownloadingCallback += LoadDownloadingCallback;
                AndroidCallback.Instance.DownLoadCompletedCallback += DownLoadCompletedCallback;
                Services.DownloadService.GetDownloadInfo();
                _isStartDownload = true;
            }
        }

        public override void Detach(IObserver observer)
        {
            base.Detach(observer);
            // Unsubscribes only when the last observer leaves; resetting the flag lets a later
            // Attach subscribe again.
            if (_observers.Count == 0)
            {
                if (_isStartDownload)
                {
                    _isStartDownload = false;
                    AndroidCallback.Instance.DownloadingCallback -= LoadDownloadingCallback;
                    AndroidCallback.Instance.DownLoadCompletedCallback -= DownLoadCompletedCallback;
                }
            }
        }

        private void LoadDownloadingCallback(DownloadingData[] downloadingDatas)
        {
            // Cleared first so entries missing from the new batch are dropped; a null array still
            // notifies observers, with an empty dictionary.
            downloadProgressDataDic.Clear();
            if (downloadingDatas != null)
            {
                for (int i = 0; i < downloadingDatas.Length; i++)
                {
                    // If a res_id repeats within one batch, the later entry wins.
                    if (!downloadProgressDataDic.ContainsKey(downloadingDatas[i].res_id))
                    {
                        downloadProgressDataDic.Add(downloadingDatas[i].res_id, downloadingDatas[i]);
                    }
                    else 
                    {
                        downloadProgressDataDic[downloadingDatas[i].res_id] = downloadingDatas[i];
                    }
                }
            }
            for (int i = 0; i < _observers.Count; i++)
            {
                _observers[i].OnUpdate(downloadProgressDataDic);
            }
        }

        private void DownLoadCompletedCallback(DownLoadCompletedData data)
        {
            // Completion data is forwarded as received and does not change the dictionary.
            for (int i = 0; i < _observers.Count; i++)
            {
                _observers[i].OnFinish(data);
            }
        }




    }

   

}
