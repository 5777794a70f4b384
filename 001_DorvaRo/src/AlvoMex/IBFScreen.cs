/*
 * Base component for video screens. It holds the screen size, the current texture and an
 * auto-resize flag, and gives every other operation an empty or null-returning default, so
 * subclasses override only what they support. DestroySelf removes the whole GameObject at once
 * with DestroyImmediate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AlvoMex
{
    public abstract class IBFScreen : MonoBehaviour
    {
        /// <summary>
        /// BFScreenRawImage.Resize checks this; when it is false, size changes are ignored.
        /// </summary>
        protected bool _AutoResize = true;
        
        public int ScreenWidth
        {
            get;
            set;
        }

        public int ScreenHeight
        {
            get;
            set;
        }

        public Texture TextureInstance
        {
            get;
            protected set;
        }
        /// <summary>
        /// Only records the texture; BFScreenRawImage calls this and then puts the texture on its
        /// own images.
        /// </summary>
        public virtual void SetTexture(Texture tx)
        {
            TextureInstance = tx;
        }

        public virtual void DestroySelf()
        {
            DestroyImmediate(gameObject);
        }
        public virtual void Resize(int width, int height)
        {

        }

        public virtual void Flip()
        {

        }

        public virtual void FlipByAngle(int angle)
        {
        }

        public virtual int GetScreenRotator()
        {
            return 0;
        }

        public virtual void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh)
        { 
        
        }

        public virtual void SetScreenObj(GameObject left, GameObject right)
        { 
        }

        public virtual GameObject GetLeftScrren()
        {
            return null;
        }
        public virtual GameObject GetRightScrren()
        { 
            return null;
        }

        public virtual void SetPlayMode(Video3DType v3dType)
        { 
        }

        public virtual void SetVideoModelType(VideoModelType videoModelType)
        {
        }
    }
}
