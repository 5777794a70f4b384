/*
 * Fits a pair of video meshes into a fixed 1440 by 780 box by setting their transforms.
 * SetScreenMesh takes over new left and right meshes, moves the previous left mesh's texture onto
 * them, then reapplies the stored 3D mode and rotation. SetPlayMode chooses which part of the
 * texture each mesh samples, sets layers and whether the right mesh is shown, and ends in Resize.
 * Resize stores the source size and calls FlipByAngle, which computes the aspect-fitted localScale
 * and z rotation for both meshes. SetPlayMode, and any FlipByAngle call that passes its size
 * check, uses both meshes, so SetScreenMesh must run first.
 */
using UnityEngine;

namespace AlvoMex
{
    public class BFScreenCommon : IBFScreen
    {
        /// <summary>
        /// Bounding box for the meshes' localScale; the z of 1 leaves depth scale unchanged. Its
        /// aspect 1440/780 ≈ 1.846 decides in FlipByAngle whether width or height is pinned to the
        /// box.
        /// </summary>
        static Vector3 MaxSize = new Vector3(1440f, 780, 1);
        public Texture splash;

        /// <summary>
        /// Current rotation in degrees; FlipByAngle keeps it below 360, and only 90 and 270 swap
        /// width and height.
        /// </summary>
        public int m_Rotator = 0;
        private MeshFilter m_LeftMesh = null;
        private MeshFilter m_RightMesh = null;
        /// <summary>
        /// Last play mode, kept so SetScreenMesh can reapply it to new meshes and FlipByAngle can
        /// halve wide side-by-side sources.
        /// </summary>
        private Video3DType _Is3D;
        /// <summary>
        /// Texture the new left mesh carried before a video texture was put on it; SetTexture shows
        /// it in place of Texture2D.blackTexture.
        /// </summary>
        private Texture2D m_defaultTex;
        void Awake()
        {
            m_Rotator = 0;
        }

        void OnDisable()
        {

        }
        /// <summary>
        /// Reads the old left mesh's texture before the fields are replaced, so the picture moves
        /// onto the new meshes. On the first call tempTex stays null and SetTexture leaves the new
        /// meshes' textures as they are. The rotation is reset to 0 here and then applied.
        /// </summary>
        public override void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh)
        {
            m_Rotator = 0;
            Texture2D tempTex = null;
            if (m_LeftMesh != null)
            {
                tempTex = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            m_LeftMesh = leftMesh;
            m_RightMesh = rightMesh;

            // preventing 360 degree video screen black
            if (m_LeftMesh != null)
            {
                // Captured before SetTexture below overwrites the new mesh's texture, so the
                // mesh's own texture is what stands in for a black frame.
                m_defaultTex = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            SetTexture(tempTex);
            SetPlayMode(_Is3D);
            FlipByAngle(m_Rotator);
        }
        /// <summary>
        /// Needs SetScreenMesh to have supplied a left mesh; while m_LeftMesh is null this throws.
        /// </summary>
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
        /// Null input is ignored entirely. The texture reaches the base class even when a mesh is
        /// missing, but it is put on the materials only when both meshes exist.
        /// </summary>
        public override void SetTexture(Texture tx)
        {
            if (tx != null)
            {
                if (tx == Texture2D.blackTexture)
                    tx = m_defaultTex;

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
        /// _ULeft, _URight, _VBottom and _VTop give the texture rectangle each material samples, in
        /// 0 to 1 UV units. In side-by-side mode the right mesh gets u 0 to 0.5 and the left mesh
        /// gets u 0.5 to 1.
        /// </summary>
        public override void SetPlayMode(Video3DType v3dType)
        {
            _Is3D = v3dType;
            if (_Is3D == Video3DType.VideoLR3D)
            {
                string leftLayerName = "layer_left";
                string rightLayerName = "layer_right";
                /*右边的网格显示右边屏幕的图片*/
                {
                    MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 0.5f);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
                {
                    MeshRenderer render = m_LeftMesh.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0.5f);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0);
                    render.material.SetFloat("_VTop", 1);
                }
                m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(leftLayerName);
                m_RightMesh.gameObject.SetActive(true);
            }
            else if (_Is3D == Video3DType.VideoUD3D)
            {//ud3d
                // Top-bottom: the right mesh samples v 0.5 to 1 and the left mesh v 0 to 0.5, both
                // at full width, with the same layers as side-by-side.
                string upLayerName = "layer_left";
                string downLayerName = "layer_right";
                /*下边的网格显示下边屏幕的图片*/
                {
                    MeshRenderer render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                    render.material.SetFloat("_ULeft", 0);
                    render.material.SetFloat("_URight", 1);
                    render.material.SetFloat("_VBottom", 0.5f);
                    render.material.SetFloat("_VTop", 1);
                }
                {
                    MeshRenderer render = m_LeftMesh.GetComponent<MeshRenderer>();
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
                // Any other mode: both meshes sample the full texture on the Default layer, and
                // the right mesh is hidden, so only the left one is seen.
                string leftLayerName = "Default";
                string rightLayerName = "Default";

                MeshRenderer render = m_LeftMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0);
                render.material.SetFloat("_URight", 1);
                render.material.SetFloat("_VBottom", 0);
                render.material.SetFloat("_VTop", 1);

                render = m_RightMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0);
                render.material.SetFloat("_URight", 1);
                render.material.SetFloat("_VBottom", 0);
                render.material.SetFloat("_VTop", 1);
                m_LeftMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                m_RightMesh.gameObject.layer = LayerMask.NameToLayer(rightLayerName);
                m_RightMesh.gameObject.SetActive(false);
            }
            // Re-runs sizing with the stored size, because the side-by-side halving in FlipByAngle
            // depends on the mode just set.
            Resize(ScreenWidth, ScreenHeight);
        }
        /// <summary>
        /// A zero dimension or disabled auto-resize leaves both the stored size and the meshes
        /// unchanged. Otherwise the size is stored and the current rotation is reapplied.
        /// </summary>
        public override void Resize(int width, int height)
        {
            if (width == 0 || height == 0 || !_AutoResize)
            {
                return;
            }
            ScreenWidth = width;
            ScreenHeight = height;
            FlipByAngle(m_Rotator);
        }
        /// <summary>
        /// Turns by 90 degrees per call: 0, 90, 180, 270, then 360, which FlipByAngle resets to 0.
        /// Does nothing until a non-zero size is stored.
        /// </summary>
        public override void Flip()
        {
            if (ScreenWidth == 0 || ScreenHeight == 0)
            {
                return;
            }
            m_Rotator += 90;
            FlipByAngle(m_Rotator);
        }
        /// <summary>
        /// Nothing changes, not even the stored angle, until a non-zero size is stored. Any angle
        /// of 360 or more becomes 0, so 450 gives 0.
        /// </summary>
        public override void FlipByAngle(int angle)
        {
            if (ScreenWidth == 0 || ScreenHeight == 0)
            {
                return;
            }
            m_Rotator = angle;
            if (m_Rotator >= 360)
            {
                m_Rotator = 0;
            }
            // reszie
            int width = ScreenWidth;
            int height = ScreenHeight;

            // A side-by-side source at least 2.5 times as wide as tall is fitted by one eye's
            // half. For example, 3840×1080 gives f ≈ 3.56, so width becomes 1920.
            if (_Is3D == Video3DType.VideoLR3D)
            {
                float f = width / (float)height;
                BFPlayerCommon.Log("**********3d width " + width + "height " + height + "fffff " + f);

                if (f >= 2.5)
                {
                    width = width / 2;
                }
            }

            // At 90 or 270 degrees the mesh is turned a quarter, so the source's width and height
            // trade places before fitting.
            bool bRotate = false;
            if (m_Rotator == 90 || m_Rotator == 270)//竖直
            {
                int t = width;
                width = height;
                height = t;
                bRotate = true;
            }

            // Example 1920×1080 at 0 degrees: fFactor ≈ 1.778 is under 1.846, so height pins to
            // 780 and x = 780 × 1.778 ≈ 1386.7. For 2560×1080, fFactor ≈ 2.37, so x = 1440 and y ≈
            // 607.5.
            float fFactor = width / (float)height;
            Vector3 PlayScreenSize = MaxSize;
            float fScreenRatio = MaxSize.x / MaxSize.y;
            if (fFactor > fScreenRatio)
            {
                if (bRotate == true)
                {
                    PlayScreenSize.y = MaxSize.x;
                    PlayScreenSize.x = PlayScreenSize.x / fFactor;
                }
                else
                {
                    PlayScreenSize.x = MaxSize.x;
                    PlayScreenSize.y = PlayScreenSize.x / fFactor;
                }
            }
            else
            {
                // Rotated example, 1920×1080 at 90 degrees: fFactor = 1080/1920 = 0.5625, so x =
                // 780 and y = 780 × 0.5625 = 438.75. The mesh then turns by 90 degrees.
                if (bRotate == true)
                {
                    PlayScreenSize.x = MaxSize.y;
                    PlayScreenSize.y = PlayScreenSize.y * fFactor;
                }
                else
                {
                    PlayScreenSize.y = MaxSize.y;
                    PlayScreenSize.x = PlayScreenSize.y * fFactor;
                }
            }
            float rotation = 0;

            // Rotation is counted back from 180, so 0 gives 180 and 90 gives 90. Both meshes get
            // the same scale and angle.
            rotation = 180 - m_Rotator;
            Transform t2d;
            t2d = m_LeftMesh.GetComponent<Transform>();
            t2d.localScale = PlayScreenSize;
            t2d.localEulerAngles = new Vector3(0, 0, rotation);

            t2d = m_RightMesh.GetComponent<Transform>();
            t2d.localScale = PlayScreenSize;
            t2d.localEulerAngles = new Vector3(0, 0, rotation);
        }
    }
}
