/*
 * Condition that turns true once the gaze has stayed on HotSpot-tagged objects for more than
 * constHoverTime seconds. Each Validate call adds the frame time, and the sum resets when the gaze
 * leaves. OnEnter must run before Validate, since it caches HeadRaycast.Instance.
 */
using UnityEngine;

namespace ICode.Conditions
{
    [CategoryAttribute(Category.MoJing)]
    [TooltipAttribute("跳转场景条件")]
    [System.Serializable]
    public class RoamLoadSceneConditions : Condition
    {
        HeadRaycast m_HeadRaycast;
        float varHoverTime = 0;
        public float constHoverTime = 2;
        public override void OnEnter()
        {
            base.OnEnter();
            m_HeadRaycast = HeadRaycast.Instance;
        }

        public override bool Validate()
        {
            if (m_HeadRaycast.curHitObj != null)
            {
                if (m_HeadRaycast.curHitObj.tag == "HotSpot")
                {
                    // At 60 fps the default 2 s takes about 121 calls; moving straight from one
                    // hotspot to another keeps the sum running.
                    varHoverTime += Time.deltaTime;
                    DebugHelper.Log("varHoverTime:" + varHoverTime);
                    if (varHoverTime > constHoverTime)
                    {
                        return true;
                    }
                }
                else {
                    varHoverTime = 0;
                }
            }
            else {
                varHoverTime = 0;
            }
            return false;
        }
    }
}
