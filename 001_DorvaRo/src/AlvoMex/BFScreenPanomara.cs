/*
 * Puts the video texture on one or two meshes for panoramic playback, and sets which part of the
 * texture each mesh samples for 2D, side-by-side or top-bottom sources. SetScreenMesh takes the
 * meshes, reapplies their texture and calls SetPlayMode. There, the playback data controller's
 * video parameter, when present, decides the mode instead of the argument. Unlike the flat
 * screens, this class sets no size, rotation or letterboxing. SetVideoModelType only sends the
 * PanoramaVideoPlayCreateSphere notification, with both types as integers.
 */
using UnityEngine;
using DorvaRo;

namespace AlvoMex
{

    public class BFScreenPanomara : IBFScreen
    {
        // Video plane mesh
        public MeshFilter _leftMesh;
        /// <summary>
        /// SetScreenMesh overwrites both fields, including with null.
        /// </summary>
        public MeshFilter _rightMesh;

        /// <summary>
        /// Mode last applied; SetScreenMesh replays it onto new meshes.
        /// </summary>
        private Video3DType _Is3D;
        /// <summary>
        /// Reads the texture already on the incoming meshes; if both have one, the right mesh's
        /// texture wins because it is read last. A null result, as with no meshes, leaves the
        /// materials unchanged.
        /// </summary>
        public override void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh)
        {
            Texture2D tempTex = null;
            if (leftMesh != null)
            {
                tempTex = leftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            if (rightMesh != null)
            {
                tempTex = rightMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }

            _leftMesh = leftMesh;
            _rightMesh = rightMesh;

            SetTexture(tempTex);
            SetPlayMode(_Is3D);
        }

        /// <summary>
        /// Casts both enums to int for the notification payload; no local state changes.
        /// </summary>
        public void SetVideoModelType(Video3DType video3DType, VideoModelType videoModelType)
        {
            App.Notifier.SendNotification("PanoramaVideoPlayCreateSphere", (int)video3DType, (int)videoModelType);
        }

        /// <summary>
        /// Each mesh is checked separately, so a setup with only a left mesh still receives the
        /// texture. Null input is ignored.
        /// </summary>
        public override void SetTexture(Texture tx)
        {
            if (tx != null)
            {
                BFPlayerCommon.Log("panomara SetTexture");
                base.SetTexture(tx);
                if (_leftMesh != null)
                {
                    _leftMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
                }
                if (_rightMesh != null)
                {
                    _rightMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
                }
            }
        }

        /// <summary>
        /// Update output screen for video play mode
        /// </summary>
        /// <param name="v3dType">The Video3DType context</param>
        public override void SetPlayMode(Video3DType v3dType)
        {
            // The stored parameter overrides v3dType, so the argument counts only when no
            // VideoParameter exists. The chosen mode is kept in _Is3D either way.
            if (Singleton<PlayViewDataController>.Instance.VideoParameter != null)
            {
                _Is3D = Singleton<PlayViewDataController>.Instance.VideoParameter.Video3DType;
            }
            else
            {
                _Is3D = v3dType;
            }
            
            // Side-by-side needs both meshes: the right one samples u 0 to 0.5, the left one u 0.5
            // to 1, and the right mesh is shown.
            if (_Is3D == Video3DType.VideoLR3D)
            {

                string leftLayerName = "layer_left";
                string rightLayerName = "layer_right";
                /*右边的网格显示右边屏幕的图片*/
                {
                    MeshRenderer render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 0.5f);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
                {
                    MeshRenderer render = _leftMesh.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0.5f);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
                _rightMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                _leftMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
                _rightMesh.gameObject.SetActive(true);
            }
            else if (_Is3D == Video3DType.VideoUD3D)
            {//ud3d
                // Top-bottom: the right mesh samples v 0.5 to 1 and the left mesh v 0 to 0.5; both
                // meshes are required and the right one is shown.
                string upLayerName = "layer_left";
                string downLayerName = "layer_right";
                /*下边的网格显示下边屏幕的图片*/
                {
                    MeshRenderer render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0.5f);
                    render.material.SetFloat("_VTop", 1);
                }
                {
                    MeshRenderer render = _leftMesh.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 0.5f);
                }
                _leftMesh.gameObject.layer = LayerMask.NameToLayer(upLayerName);
                _rightMesh.gameObject.layer = LayerMask.NameToLayer(downLayerName);
                _rightMesh.gameObject.SetActive(true);
            }
            else if (_Is3D == Video3DType.VideoOff)
            {
                // 2D mode works with only a left mesh; the right mesh is reset and hidden only
                // when present. Modes other than these three leave the meshes as they are.
                string leftLayerName = "Default";
                string rightLayerName = "Default";

                MeshRenderer render = _leftMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0);
                render.material.SetFloat("_URight", 1);
                render.material.SetFloat("_VBottom", 0);
                render.material.SetFloat("_VTop", 1);

                // Unity's object truth test treats a destroyed mesh as absent, as well as a null
                // one.
                if (_rightMesh)
                {
                    render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);

                    _rightMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
                    _rightMesh.gameObject.SetActive(false);
                }

                _leftMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
            }

        }

    }
}
