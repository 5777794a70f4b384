/*
 * Keeps one scene-wide manager and its single active screen. Instance finds an existing
 * BFScreenManager, or builds one on a new root GameObject. CreateScreen replaces the active screen
 * with a new child component of a given type, destroying the old screen and carrying its rotation
 * across.
 */
using UnityEngine;
using System;

namespace AlvoMex
{
    public class BFScreenManager : MonoBehaviour
    {
        private static BFScreenManager _Instance;
        /// <summary>
        /// Resolved lazily: the scene is searched only while the cached instance is null.
        /// </summary>
        public static BFScreenManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = FindObjectOfType(typeof(BFScreenManager)) as BFScreenManager;
                    if (_Instance == null)
                    {
                        GameObject go = new GameObject("BFScreenManager");
                        go.transform.parent = null;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                        go.transform.localScale = Vector3.one;

                        _Instance = go.AddComponent<BFScreenManager>();
                    }
                }
                return _Instance;
            }
        }

        public static IBFScreen CurrentScreen
        {
            get { return Instance._CurrentScreen; }
        }

        private IBFScreen _CurrentScreen { get; set; }
        /// <summary>
        /// Values are read from the old screen before DestroySelf, so they are still available
        /// afterwards. If the added component is not an IBFScreen, the cast yields null; that is
        /// logged and null is returned, leaving no current screen.
        /// </summary>
        public virtual IBFScreen CreateScreen(Type type)
        {
            Texture text = null;
            int width = 1920;
            int height = 1080;
            int rotator = 0;
            if (_CurrentScreen != null)
            {
                text = _CurrentScreen.TextureInstance;
                width = _CurrentScreen.ScreenWidth;
                height = _CurrentScreen.ScreenHeight;
                rotator = _CurrentScreen.GetScreenRotator();
                _CurrentScreen.DestroySelf();
                _CurrentScreen = null;
            }

            GameObject go = new GameObject("Screen");
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;
            _CurrentScreen = go.AddComponent(type) as IBFScreen;
            if (_CurrentScreen == null)
            {
                BFPlayerCommon.LogError("Error ScreenType " + type);
                return null;
            }
            _CurrentScreen.FlipByAngle(rotator);
            return _CurrentScreen;
        }
    }

}
