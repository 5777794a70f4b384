// Stand-in for the Unity engine (UnityEngine.Animator, AnimatorClipInfo, AnimationClip): no controller, so no clips play.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
    }

    public class Animator : Behaviour
    {
        // An animator with no controller has no layers.
        public int layerCount { get { return 0; } }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
    }
}
