/*
 * State action that, on entering, loads the scene whose id is stored on the hotspot now under the
 * gaze; it does nothing when the gaze hits no object or an object not tagged HotSpot.
 */
using UnityEngine;
using ICode;

namespace ICode.Actions
{
    [TooltipAttribute("加载资源，设置资源")]
    [CategoryAttribute(Category.MoJing)]
    [System.Serializable]
    public class RoamLoadSceneAction:StateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();
            if (HeadRaycast.Instance.curHitObj != null && HeadRaycast.Instance.curHitObj.CompareTag("HotSpot"))
            {
                RoamingStart.Instance.Loading(HeadRaycast.Instance.curHitObj.GetComponent<HotSpotSetting>().m_NextSenceId);
            }
        }
    }
}
