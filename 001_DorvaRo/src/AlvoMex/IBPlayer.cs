using UnityEngine;
using System;
using System.Collections.Generic;

namespace AlvoMex
{
    /// <summary>
    /// Base of the players that BFPlayerManager drives. The device player reports its state from its
    /// own thread through CurrentState; every change is queued and handled here in Update on the main
    /// thread: READY leads to OnReady and OnReadyCallBack, END to OnEnd and OnEndCallBack, ERROR to
    /// OnErrorCallback(ErrorCode). Subtitles are announced once per Play, after the first frame.
    /// </summary>
    public abstract class IBPlayer : MonoBehaviour
    {
        public enum MEDIAPLAYER_STATE
        {
            READY,
            PLAYING,
            PAUSED,
            END,
            ERROR,
        }

        struct StateChange
        {
            public MEDIAPLAYER_STATE state;
            public int errorCode;
        }

        readonly object _stateLock = new object();
        readonly Queue<StateChange> _stateChanges = new Queue<StateChange>();
        MEDIAPLAYER_STATE _currentState = MEDIAPLAYER_STATE.END;
        bool _hasPlaying;
        bool _isSubtitleNotified;

        /// <summary>Playback id of this Play (0: none), handed to the device player.</summary>
        protected int _roundId;
        /// <summary>Size of the decoded video, and of the texture made for it.</summary>
        protected int TextureWidth;
        protected int TextureHeight;
        protected Texture2D _VideoTexture;
        protected bool IsAutoStart = true;
        /// <summary>Set once the first frame of this Play is on the screen.</summary>
        protected bool _IsFirstFrameReady;
        /// <summary>The last info the device player sent (OnInfo), read by the subtitle parser.</summary>
        protected object _InfoParam;

        public Action<int, object> OnInfoCallBack { get; set; }
        public Action<int> OnErrorCallback { get; set; }
        public Action OnEndCallBack { get; set; }
        public Action OnReadyCallBack { get; set; }
        public Action OnSeekComplateCallBack { get; set; }
        public Action OnVideoFirstFrameReadyCallBack { get; set; }
        public Action OnSubtitleCallBack { get; set; }
        public Action<string> OnUpdateSubtitleTextCallBack { get; set; }

        /// <summary>
        /// Safe to set from any thread. The change is handled in the next Update.
        /// </summary>
        public MEDIAPLAYER_STATE CurrentState
        {
            get
            {
                lock (_stateLock)
                {
                    return _currentState;
                }
            }
            set
            {
                lock (_stateLock)
                {
                    _currentState = value;
                    if (value == MEDIAPLAYER_STATE.PLAYING)
                    {
                        _hasPlaying = true;
                    }
                    _stateChanges.Enqueue(new StateChange { state = value, errorCode = ErrorCode });
                }
            }
        }

        /// <summary>Code of the last error; set before CurrentState becomes ERROR.</summary>
        public int ErrorCode { get; set; }

        public bool IsPlaying
        {
            get { return CurrentState == MEDIAPLAYER_STATE.PLAYING; }
        }

        /// <summary>True once playback has started since the last Play.</summary>
        public bool HasPlaying
        {
            get
            {
                lock (_stateLock)
                {
                    return _hasPlaying;
                }
            }
        }

        public void SetRoundId(int roundId)
        {
            _roundId = roundId;
        }

        /// <summary>Called by the device listener, possibly from its thread.</summary>
        public void OnInfo(int what, object extra)
        {
            _InfoParam = extra;
            if (OnInfoCallBack != null)
            {
                OnInfoCallBack(what, extra);
            }
        }

        protected virtual void Update()
        {
            while (true)
            {
                StateChange change;
                lock (_stateLock)
                {
                    if (_stateChanges.Count == 0)
                    {
                        break;
                    }
                    change = _stateChanges.Dequeue();
                }
                HandleState(change.state, change.errorCode);
            }
            if (_IsFirstFrameReady && !_isSubtitleNotified)
            {
                _isSubtitleNotified = true;
                if (OnSubtitleCallBack != null)
                {
                    OnSubtitleCallBack();
                }
            }
        }

        void HandleState(MEDIAPLAYER_STATE state, int errorCode)
        {
            switch (state)
            {
                case MEDIAPLAYER_STATE.READY:
                    OnReady();
                    if (OnReadyCallBack != null)
                    {
                        OnReadyCallBack();
                    }
                    break;
                case MEDIAPLAYER_STATE.END:
                    OnEnd();
                    if (OnEndCallBack != null)
                    {
                        OnEndCallBack();
                    }
                    break;
                case MEDIAPLAYER_STATE.ERROR:
                    if (OnErrorCallback != null)
                    {
                        OnErrorCallback(errorCode);
                    }
                    break;
            }
        }

        protected abstract void CreatePlayer();

        public abstract void DestoryPlayer();

        protected virtual void OnReady()
        {
        }

        protected virtual void OnEnd()
        {
        }

        public virtual void SetVideoId()
        {
        }

        /// <summary>
        /// Starts a new playback: clears the state of the previous one. Subclasses load the path.
        /// </summary>
        public virtual void Play(string path, int startTime, bool rootDict = true, bool isAutoStart = true)
        {
            IsAutoStart = isAutoStart;
            ErrorCode = 0;
            _IsFirstFrameReady = false;
            _isSubtitleNotified = false;
            _InfoParam = null;
            lock (_stateLock)
            {
                _hasPlaying = false;
            }
        }

        /// <summary>
        /// Drops the state changes not yet handled, so a stopped player reports nothing more.
        /// </summary>
        public virtual void Stop()
        {
            lock (_stateLock)
            {
                _stateChanges.Clear();
                _currentState = MEDIAPLAYER_STATE.END;
            }
        }

        public virtual void Pause()
        {
            CurrentState = MEDIAPLAYER_STATE.PAUSED;
        }

        public virtual void Resume()
        {
            CurrentState = MEDIAPLAYER_STATE.PLAYING;
        }

        public abstract int GetDuration();

        public abstract int GetSeekPosition();

        public abstract void Seek(int iSeek);

        /// <summary>Track info of the video as JSON {"streams":[{index,handler_name}]}, or null.</summary>
        public virtual string GetVideoDetialInfo()
        {
            return null;
        }

        public virtual void SetAudioStream(int index)
        {
        }

        /// <summary>Bandwidths of a sliced (HLS) stream, or null.</summary>
        public virtual int[] GetSliceQualitys()
        {
            return null;
        }

        public virtual void SetSliceQuality(int quality)
        {
        }

        public virtual void InitSubTitle()
        {
        }

        public virtual void SetSubTitleIndex(int index)
        {
        }
    }
}
