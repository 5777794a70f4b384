/*
 * Shows video on a pair of meshes whose materials handle rotation and letterboxing, leaving the
 * mesh transforms untouched. SetPlayMode chooses each mesh's texture region through both the
 * _MainTex scale and offset and the _ULeft/_URight/_VBottom/_VTop floats, then calls Resize. Flip
 * and FlipByAngle write the angle into each material's _Rotator and call Resize. Resize reads that
 * angle back from the left material, fits the source into 1440 by 780, and writes the margins as
 * _UOffset and _VOffset. The left material's _Rotator is therefore the state the rotation logic
 * works from, and meshes must be set before any of these run.
 */
using UnityEngine;

namespace AlvoMex
{
    public class BFScreenOutSide : IBFScreen
    {
        /// <summary>
        /// Reference area for fitting; Resize compares its height-to-width ratio, 780/1440 ≈
        /// 0.5417, with the source's ratio.
        /// </summary>
        static Vector2 MaxSize = new Vector2(1440f, 780f);
        public Texture splash;

        /// <summary>
        /// Mirror of the left material's _Rotator; Resize and Flip reload it from there before use.
        /// </summary>
        public int m_Rotator = 0;
        private MeshFilter m_LeftMesh = null;
        private MeshFilter m_RightMesh = null;
        private Video3DType _Is3D;
        void Awake()
        {
        }

        void OnDisable()
        {

        }
        /// <summary>
        /// The old left mesh's texture and the rotation are captured before the fields change.
        /// Texture, mode and rotation are then replayed onto the new meshes in that order. On the
        /// first call tempTex is null and SetTexture skips it.
        /// </summary>
        public override void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh)
        {

            Texture2D tempTex = null;
            if (m_LeftMesh != null)
            {
                tempTex = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            int rotator = m_Rotator;
            m_LeftMesh = leftMesh;
            m_RightMesh = rightMesh;
            SetTexture(tempTex);
            SetPlayMode(_Is3D);
            FlipByAngle(rotator);
        }

        public override GameObject GetLeftScrren()
        {
            return m_LeftMesh.gameObject;
        }
        public override GameObject GetRightScrren()
        {
            return m_RightMesh.gameObject;
        }
        public override int GetScreenRotator()
        {
            return m_Rotator;
        }

        /// <summary>
        /// Null is ignored. The texture reaches the base class whether or not meshes exist, but it
        /// is put on the materials only when both are set.
        /// </summary>
        public override void SetTexture(Texture tx)
        {
            if (tx != null)
            {
                BFPlayerCommon.Log("out screen SetTexture");
                base.SetTexture(tx);
                if (m_LeftMesh != null && m_RightMesh != null)
                {
                    m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
                    m_RightMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
                }
            }
        }
        /// <summary>
        /// Side-by-side: texture scale (0.5, 1) with offset 0 makes the right mesh sample the left
        /// half, and offset (0.5, 0) makes the left mesh sample the right half. The float bounds
        /// state the same split.
        /// </summary>
        public override void SetPlayMode(Video3DType v3dType)
        {
            _Is3D = v3dType;
            if (_Is3D == Video3DType.VideoLR3D)
            {

                string leftLayerName = "layer_left";
                string rightLayerName = "layer_right";
                /*右边的网格显示右边屏幕的图片*/
                Vector2 texScale = new Vector2(0.5f, 1.0f);
                Vector2 texOffset = new Vector2(0, 0);
                {
                    MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetTextureScale("_MainTex", texScale);
                    render.material.SetTextureOffset("_MainTex", texOffset);
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 0.5f);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
                texScale = new Vector2(0.5f, 1.0f);
                texOffset = new Vector2(0.5f, 0f);
                {
                    MeshRenderer render = m_LeftMesh.GetComponent<MeshRenderer>();
                    render.material.SetTextureScale("_MainTex", texScale);
                    render.material.SetTextureOffset("_MainTex", texOffset);
                }
                m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
                m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                // The left mesh's UV bounds are written after the layers are set; they match the
                // right half given by its texture offset.
                m_RightMesh.gameObject.SetActive(true);
                {
                    MeshRenderer render = m_LeftMesh.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0.5f);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
            }
            else if (_Is3D == Video3DType.VideoUD3D)
            {//ud3d
                // Top-bottom: scale (1, 0.5) with offset (0, 0.5) sends the right mesh to v 0.5 to
                // 1, and offset 0 sends the left mesh to v 0 to 0.5.
                string upLayerName = "layer_left";
                string downLayerName = "layer_right";
                /*下边的网格显示下边屏幕的图片*/
                Vector2 texScale = new Vector2(1.0f, 0.5f);
                Vector2 texOffset = new Vector2(0, 0.5f);
                {
                    MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetTextureScale("_MainTex", texScale);
                    render.material.SetTextureOffset("_MainTex", texOffset);

                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0.5f);
                    render.material.SetFloat("_VTop", 1);
                }
                texScale = new Vector2(1.0f, 0.5f);
                texOffset = new Vector2(0, 0);
                {
                    MeshRenderer render = m_LeftMesh.GetComponent<MeshRenderer>();
                    render.material.SetTextureScale("_MainTex", texScale);
                    render.material.SetTextureOffset("_MainTex", texOffset);
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 0.5f);
                }
                m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(upLayerName);
                m_RightMesh.gameObject.layer = LayerMask.NameToLayer(downLayerName);
                m_RightMesh.gameObject.SetActive(true);
            }
            else
            {
                // Other modes: full texture on both meshes, both on the Default layer, and the
                // right mesh hidden.
                string leftLayerName = "Default";
                string rightLayerName = "Default";

                Vector2 texScale = new Vector2(1, 1);
                Vector2 texOffset = new Vector2(0, 0);
                MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetTextureScale("_MainTex", texScale);
                render.material.SetTextureOffset("_MainTex", texOffset);
                render.material.SetFloat("_ULeft", 0);
                render.material.SetFloat("_URight", 1);
                render.material.SetFloat("_VBottom", 0);
                render.material.SetFloat("_VTop", 1);

                render = m_LeftMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetTextureScale("_MainTex", texScale);
                render.material.SetTextureOffset("_MainTex", texOffset);
                render.material.SetFloat("_ULeft", 0);
                render.material.SetFloat("_URight", 1);
                render.material.SetFloat("_VBottom", 0);
                render.material.SetFloat("_VTop", 1);
                m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
                m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                m_RightMesh.gameObject.SetActive(false);
            }
            // Sizing follows because the side-by-side halving in Resize depends on the mode just
            // stored.
            Resize(ScreenWidth, ScreenHeight);
        }
        /// <summary>
        /// A zero dimension or disabled auto-resize returns before anything is stored. Otherwise
        /// the source is fitted into MaxSize, and only the leftover margin reaches the shaders, as
        /// a fraction from 0 to 0.5 per side.
        /// </summary>
        public override void Resize(int width, int height)
        {
            if (width == 0 || height == 0 || !_AutoResize)
            {
                return;
            }
            ScreenWidth = width;
            ScreenHeight = height;
            float dstWidth = width;
            float dstHeight = height;
            if (_Is3D == Video3DType.VideoLR3D)
            {
                float f = width / (float)height;
                BFPlayerCommon.Log("**********3d width " + width + "height " + height + "fffff " + f);

                // A wide side-by-side source counts as one eye: 3840×1080 gives f ≈ 3.56, so
                // dstWidth becomes 1920.
                if (f >= 2.5)
                {
                    dstWidth = width * 0.5f;
                }
            }
            Vector3 vStd = new Vector3(MaxSize.x, MaxSize.y);
            float fRatio = vStd.y / vStd.x;

            // Read from the material rather than the field, so the angle written by Flip or
            // FlipByAngle is the one used.
            m_Rotator = m_LeftMesh.gameObject.GetComponent<Renderer>().material.GetInt("_Rotator");
            if (m_Rotator == 90 || m_Rotator == 270)
            {
                dstWidth = height;
                dstHeight = width;
            }
            // Both ratios are height over width. A ratioOffset above 1 means the source is wider
            // than MaxSize; below 1 means it is taller.
            float dstRatio = dstHeight / dstWidth;
            float ratioOffset = fRatio / dstRatio;
            Vector3 vOut = vStd;
            MEDIA_SCALE _MediaScale;
            // Example 1920×1080 at 0 degrees: dstRatio = 0.5625 exceeds 0.5417, so vOut = (1440,
            // 780) × 0.963 ≈ (1386.7, 751.1), and X_TO_Y then gives (1386.7, 780). For 2560×1080,
            // dstRatio ≈ 0.4219 is smaller, so vOut stays 1440 wide and becomes 607.5 tall.
            if (dstRatio < 1)
            {
                if (fRatio < 1 && dstRatio > fRatio)
                {
                    vOut = vOut * ratioOffset;
                }
                _MediaScale = MEDIA_SCALE.SCALE_X_TO_Y;
            }
            else
            {
                // Sources taller than wide land here. Because MaxSize is wider than tall, the
                // shrink step is skipped and the height of 780 is kept. For example, 1920×1080 at
                // 90 degrees gives dstRatio ≈ 1.778, so vOut becomes (780 / 1.778, 780) = (438.75,
                // 780).
                if (fRatio > 1 && dstRatio > fRatio)
                {
                    vOut = vOut * ratioOffset;
                }
                _MediaScale = MEDIA_SCALE.SCALE_Y_TO_X;
            }

            if (_MediaScale == MEDIA_SCALE.SCALE_X_TO_Y)
            {
                vOut = new Vector3(vOut.x, vOut.x * dstRatio, vOut.z);
            }
            else if (_MediaScale == MEDIA_SCALE.SCALE_Y_TO_X)
            {
                vOut = new Vector3(vOut.y / dstRatio, vOut.y, vOut.z);
            }
            dstWidth = vOut.x;
            dstHeight = vOut.y;

            BFPlayerCommon.Log("iWidth" + dstWidth + " iHeight" + dstHeight);
            // Half of the unused fraction goes on each side, clamped to the range 0 to 0.5. A
            // width of 1386.7 gives uOffset ≈ 0.0185, a width of 438.75 gives ≈ 0.348, and a
            // height of 607.5 gives vOffset ≈ 0.111.
            float uOffset = Mathf.Clamp(1 - dstWidth / MaxSize.x, 0, 1) * 0.5f;
            float vOffset = Mathf.Clamp(1 - (dstHeight / MaxSize.y), 0, 1) * 0.5f;

            m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_UOffset", uOffset);
            m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_VOffset", vOffset);

            m_RightMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_UOffset", uOffset);
            m_RightMesh.gameObject.GetComponent<Renderer>().material.SetFloat("_VOffset", vOffset);
        }
        /// <summary>
        /// Returns early while ScreenWidth is 0. Otherwise adds 90 to the angle stored in the left
        /// material, resets 360 to 0, writes the result to both materials and refits.
        /// </summary>
        public override void Flip()
        {
            if (ScreenWidth == 0 || ScreenWidth == 0)
            {
                return;
            }
            m_Rotator = m_LeftMesh.gameObject.GetComponent<Renderer>().material.GetInt("_Rotator");
            m_Rotator += 90;
            if (m_Rotator >= 360)
            {
                m_Rotator = 0;
            }

            m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
            m_RightMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
            Resize(ScreenWidth, ScreenHeight);
        }
        /// <summary>
        /// Any angle of 360 or more becomes 0, so 450 gives 0. The result goes to both materials
        /// before Resize refits the margins.
        /// </summary>
        public override void FlipByAngle(int angle)
        {
            if (ScreenWidth == 0 || ScreenWidth == 0)
            {
                return;
            }
            m_Rotator = angle;
            if (m_Rotator >= 360)
            {
                m_Rotator = 0;
            }

            m_LeftMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
            m_RightMesh.gameObject.GetComponent<Renderer>().material.SetInt("_Rotator", m_Rotator);
            Resize(ScreenWidth, ScreenHeight);
        }

        void Update()
        {
        }
    }
}
