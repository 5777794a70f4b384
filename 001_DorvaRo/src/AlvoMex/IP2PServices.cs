namespace AlvoMex
{
    /// <summary>
    /// P2P streaming for "qstp://" addresses: the engine fetches the stream and the player then
    /// plays "qstp://". This build carries no P2P engine, so a session never starts: P2PStartPlay
    /// reports failure (a negative result) and the speed stays 0.
    /// </summary>
    public class IP2PServices
    {
        /// <summary>P2PStartPlay result when the service was not initialised.</summary>
        public const int ERROR_NOT_INIT = -1;
        /// <summary>P2PStartPlay result for an address that is not "qstp://".</summary>
        public const int ERROR_BAD_URL = -2;
        /// <summary>P2PStartPlay result when no P2P engine is present.</summary>
        public const int ERROR_NO_ENGINE = -3;

        private static IP2PServices _Instance;
        public static IP2PServices Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new IP2PServices();
                }
                return _Instance;
            }
        }

        private bool _IsInit;
        private string _PlayUrl;

        public void P2PInit()
        {
            _IsInit = true;
        }

        public void P2PUnInit()
        {
            P2PStopPlay();
            _IsInit = false;
        }

        /// <summary>Starts fetching url; 0 or more on success, a negative error otherwise.</summary>
        public int P2PStartPlay(string url)
        {
            if (!_IsInit)
            {
                return ERROR_NOT_INIT;
            }
            if (string.IsNullOrEmpty(url) || !url.StartsWith("qstp://"))
            {
                return ERROR_BAD_URL;
            }
            BFPlayerCommon.LogWarning("P2PStartPlay: no P2P engine for " + url);
            _PlayUrl = null;
            return ERROR_NO_ENGINE;
        }

        public void P2PStopPlay()
        {
            _PlayUrl = null;
        }

        /// <summary>True while a P2P session is running.</summary>
        public bool P2PActive()
        {
            return _IsInit && _PlayUrl != null;
        }

        /// <summary>Download speed of the session in bytes per second.</summary>
        public int P2PGetSpeed()
        {
            return 0;
        }
    }
}
