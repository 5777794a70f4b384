/*
 * Shows the video texture on two UI RawImages, one per eye, by setting material properties.
 * SetPlayMode splits the texture into halves for side-by-side 3D, or shows the whole frame on the
 * left image alone. Resize turns the video size and the rotation stored in the material into UV
 * offsets that letterbox the video inside a 1440x800 area. Flip and FlipByAngle write the rotation
 * and call Resize again. ScreenWidth and ScreenHeight keep the last size, so later changes of mode
 * or rotation can run Resize again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AlvoMex
{
    public class BFScreenRawImage : IBFScreen
    {
        /// <summary>
        /// Left and right eye images. Most methods use them without a null check, so SetScreenObj
        /// must run first.
        /// </summary>
        private RawImage m_LeftImg;
        private RawImage m_RightImg;

        private Video3DType _Is3D;

        /// <summary>
        /// Reference area; its height-to-width ratio, 800/1440 ≈ 0.556, is the aspect that Resize
        /// fits the video into.
        /// </summary>
        private Vector2 _MaxSize = new Vector2(1440, 800);

        public Texture splash;

        /// <summary>
        /// Rotation in degrees, stepped by 90 in Flip. Resize reloads it from the material's
        /// _Rotator.
        /// </summary>
        public int m_Rotator;

        private void Awake()
        {
        }

        void OnDisable()
        {
        }

        /// <summary>
        /// Texture and rotation are read from the old images before those are replaced, then
        /// applied to the new ones. On the first call there is no texture, so SetTexture returns
        /// early.
        /// </summary>
        public override void SetScreenObj(GameObject left, GameObject right)
        {
            Texture2D tempTexture = null;

            if (m_LeftImg != null)
                tempTexture = m_LeftImg.mainTexture as Texture2D;

            int rotator = m_Rotator;

            m_LeftImg = left.GetComponent<RawImage>();
            m_RightImg = right.GetComponent<RawImage>();

            SetTexture(tempTexture);
            SetPlayMode(_Is3D);

            FlipByAngle(rotator);
        }

        public override GameObject GetLeftScrren()
        {
            return m_LeftImg.gameObject;
        }

        public override GameObject GetRightScrren()
        {
            return m_RightImg.gameObject;
        }

        public override int GetScreenRotator()
        {
            return m_Rotator;
        }

        /// <summary>
        /// A null texture is ignored and the current one stays. SetAllDirty makes the UI redraw
        /// with the new texture.
        /// </summary>
        public override void SetTexture(Texture tx)
        {
            if (tx == null)
            {
                return;
            }

            BFPlayerCommon.Log("out screen SetTexture");
            base.SetTexture(tx);
            m_LeftImg.material.mainTexture = tx;
            m_RightImg.material.mainTexture = tx;

            m_LeftImg.SetAllDirty();
            m_RightImg.SetAllDirty();
        }

        public override void SetPlayMode(Video3DType v3dType)
        {
            _Is3D = v3dType;

            // Side-by-side 3D: the right image samples the left half of the texture and the left
            // image the right half, each at scale 0.5, and each goes on its own eye layer.
            if (_Is3D == Video3DType.VideoLR3D)
            {
                string layerLeft = "layer_left";
                string layerRight = "layer_right";

                Vector2 cale = new Vector2(0.5f, 1.0f);
                Vector2 offset = new Vector2(0f, 0f);
                m_RightImg.material.SetTextureScale("_MainTex", cale);
                m_RightImg.material.SetTextureOffset("_MainTex", offset);
                m_RightImg.material.SetFloat("_URight", 0.5f);

                cale = new Vector2(0.5f, 1.0f);
                offset = new Vector2(0.5f, 0.0f);
                m_LeftImg.material.SetTextureScale("_MainTex", cale);
                m_LeftImg.material.SetTextureOffset("_MainTex", offset);

                m_LeftImg.gameObject.layer = LayerMask.NameToLayer(layerLeft);
                m_RightImg.gameObject.layer = LayerMask.NameToLayer(layerRight);
                m_RightImg.gameObject.SetActive(true);

                m_LeftImg.material.SetFloat("_ULeft", 0.5f);
            }
            else
            {
                // Otherwise both images use the full texture on the Default layer, and the right
                // image is hidden.
                string layerLeft = "Default";
                string layerRight = "Default";

                Vector2 cale = new Vector2(1, 1);
                Vector2 offset = new Vector2(0f, 0f);
                m_RightImg.material.SetTextureScale("_MainTex", cale);
                m_RightImg.material.SetTextureOffset("_MainTex", offset);
                m_RightImg.material.SetFloat("_URight", 1);

                offset = new Vector2(0f, 0f);
                m_LeftImg.material.SetTextureScale("_MainTex", cale);
                m_LeftImg.material.SetTextureOffset("_MainTex", offset);
                m_LeftImg.material.SetFloat("_ULeft", 0f);

                m_LeftImg.gameObject.layer = LayerMask.NameToLayer(layerLeft);
                m_RightImg.gameObject.layer = LayerMask.NameToLayer(layerRight);
                m_RightImg.gameObject.SetActive(false);
            }
            // Applies the last size again so the offsets match the new mode.
            Resize(ScreenWidth, ScreenHeight);
            m_LeftImg.SetAllDirty();
            m_RightImg.SetAllDirty();
        }

        /// <summary>
        /// Fits the video into _MaxSize while keeping its aspect and writes the margins as _UOffset
        /// and _VOffset, each half of the unused fraction. A 0 dimension, or auto-resize turned
        /// off, leaves everything unchanged.
        /// </summary>
        public override void Resize(int width, int height)
        {
            if (width == 0 || height == 0 || !_AutoResize)
            {
                return;
            }
            ScreenWidth = width;
            ScreenHeight = height;
            float swidth = width;
            float sheight = height;
            float scale = _MaxSize.y / _MaxSize.x;
            m_Rotator = m_LeftImg.material.GetInt("_Rotator");
            // A quarter turn swaps width and height, so 1024x512 at 90 degrees is treated as
            // 512x1024.
            if (m_Rotator == 90 || m_Rotator == 270)
            {
                swidth = height;
                sheight = width;
            }
            float radio = sheight / swidth;
            float Nscale = scale / radio;
            Vector2 vecVideoSize = _MaxSize;
            MEDIA_SCALE ms ;
            // For wide video the width fills 1440 and the height follows. For example, 1024x512
            // gives radio 0.5 and a size of 1440x720, so _VOffset = (1 - 720/800) * 0.5 = 0.05 and
            // _UOffset is 0. When radio is above scale, the area is first shrunk by Nscale:
            // 1920x1080 gives 1422.2x800 and _UOffset ≈ 0.006.
            if (radio < 1.0f)
            {
                if (scale < 1.0f && radio > scale)
                {
                    vecVideoSize *= Nscale;
                }
                ms = MEDIA_SCALE.SCALE_X_TO_Y;
            }
            else
            {
                // For square or tall video the height fills 800 and the width follows. For
                // example, 1080x1920 gives 450x800 and _UOffset = (1 - 450/1440) * 0.5 ≈ 0.344.
                // With _MaxSize at 1440x800, scale is below 1, so this Nscale branch is not taken.
                if (scale > 1.0f && radio > scale)
                {
                    vecVideoSize *= Nscale;
                }
                ms = MEDIA_SCALE.SCALE_Y_TO_X;
            }

            if (ms == MEDIA_SCALE.SCALE_X_TO_Y)
            {
                vecVideoSize = new Vector3(vecVideoSize.x, vecVideoSize.x * radio);
            }
            else if (ms == MEDIA_SCALE.SCALE_Y_TO_X)
            {
                vecVideoSize = new Vector3(vecVideoSize.y / radio, vecVideoSize.y);
            }

            swidth = vecVideoSize.x;
            sheight = vecVideoSize.y;
            // Clamping keeps each offset between 0 and 0.5, so a size larger than the area gives
            // no negative margin.
            float offX = Mathf.Clamp(1 - swidth / _MaxSize.x, 0f, 1f) * 0.5f;
            float offY = Mathf.Clamp(1 - sheight / _MaxSize.y, 0f, 1f) * 0.5f;

            BFPlayerCommon.Log("iWidth" + swidth + " iHeight" + sheight);
            m_LeftImg.material.SetFloat("_UOffset", offX);
            m_LeftImg.material.SetFloat("_VOffset", offY);
            m_RightImg.material.SetFloat("_UOffset", offX);
            m_RightImg.material.SetFloat("_VOffset", offY);
        }

        /// <summary>
        /// Advances the rotation stored in the material by 90 degrees, so 270 goes back to 0,
        /// writes it to both images and computes the offsets again.
        /// </summary>
        public override void Flip()
        {
            if (ScreenWidth == 0 || ScreenWidth == 0)
            {
                return;
            }
            m_Rotator = m_LeftImg.material.GetInt("_Rotator");
            m_Rotator += 90;
            if (m_Rotator >= 360)
            {
                m_Rotator = 0;
            }
            m_LeftImg.material.SetInt("_Rotator", m_Rotator);
            m_RightImg.material.SetInt("_Rotator", m_Rotator);
            Resize(ScreenWidth, ScreenHeight);
        }

        /// <summary>
        /// Angles of 360 or more become 0, so 450 gives 0. Nothing happens until a size has been
        /// recorded.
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
            m_LeftImg.material.SetInt("_Rotator", m_Rotator);
            m_RightImg.material.SetInt("_Rotator", m_Rotator);
            Resize(ScreenWidth, ScreenHeight);
        }
    }
}
