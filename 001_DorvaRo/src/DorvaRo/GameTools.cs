/*
 * Stateless static helpers for Unity scenes. Three obstacle checks sweep a sphere, a capsule or a
 * ray toward a point and report whether anything on one named layer is hit, while GetRaycastPoint
 * returns the hit details packed into RaycastPoint, or null on a miss. Other helpers compute
 * squared distances, a direction along a surface, the name of the clip an Animator is playing, and
 * the nearest component of a type up the transform hierarchy.
 */
using System.Linq;
using UnityEngine;

namespace DorvaRo
{
	/// <summary>
	/// Game tools.
	/// </summary>
    public class GameTools 
    {
        public static bool CheckBySphereCast(Vector3 to, GameObject objectFrom, string layerName)
        {
            if (objectFrom == null)
            {
                return false;
            }
	        RaycastHit hitInfo;
            // The sphere starts 0.5 above the object's position, so an object at (0,0,0) casts
            // from (0,0.5,0) with radius 0.15.
            Vector3 from = objectFrom.transform.position + new Vector3(0, 0.5f, 0);
	        Vector3 direction = (to - from).normalized;
            int layerMask = 1 << LayerMask.NameToLayer(layerName);
            // The sweep length is fixed at 10 whatever the distance to 'to', so a hit beyond the
            // target still returns true.
            if (Physics.SphereCast(from, 0.15f, direction, out hitInfo, 10, layerMask))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The capsule sweeps from the character's own position and collider size, so 'from' only
        /// sets the direction and distance, and the character needs a CapsuleCollider.
        /// </summary>
        public static bool CheckByCapsuleCast(Vector3 from, Vector3 to, GameObject character, string layerName)
        {
	        RaycastHit hitInfo;
	        Vector3 direction = (to - from).normalized;
            int layerMask = 1 << LayerMask.NameToLayer(layerName);
	        float distance = Vector3.Distance(from, to);
            CapsuleCollider capsuleCollider = character.GetComponent<CapsuleCollider>();
            bool collider = Physics.CapsuleCast(character.transform.position,
                                                character.transform.position + new Vector3(0, capsuleCollider.height, 0), capsuleCollider.radius, direction, out hitInfo, distance, layerMask);
            return collider;
        }

        public static bool CheckByRayCast(Vector3 from, Vector3 to, string layerName)
        {
	        RaycastHit hitInfo;
	        Vector3 direction = (to - from).normalized;
            int layerMask = 1 << LayerMask.NameToLayer(layerName);
	        float distance = Vector3.Distance(from, to);
            // Only hits nearer than the from-to distance count, so something behind 'to' does not
            // block.
            if (Physics.Raycast(from, direction, out hitInfo, distance, layerMask))
            {	
                return true;
            }
            return false;
        }

        public static Vector3 GetAttackPosition(GameObject attackerGo, GameObject targetGo)
        {
            if (attackerGo == null || targetGo == null)
            {
                return Vector3.zero;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Gets the square distance.
        /// </summary>
        /// <returns>The square distance.</returns>
        /// <param name="position1">Position1.</param>
        /// <param name="position2">Position2.</param>
        public static float GetSquareDistance(Vector3 position1,Vector3 position2)
        {  
            // Skips the square root, so compare against a squared range, e.g. offsets of 3 on x
            // and 4 on z give 25, matching a range of 5.
            return Mathf.Pow(position1.x-position2.x,2)+Mathf.Pow(position1.y-position2.y,2)+ Mathf.Pow(position1.z-position2.z,2);
        }  
        /// <summary>
        /// 'layer' goes straight in as a layer mask, not a layer index, unlike the name-based
        /// checks above.
        /// </summary>
        public static RaycastPoint GetRaycastPoint(Vector3 origin, Vector3 direction, float distance, int layer)
        {
		    var hit = new RaycastHit();
	
		    if (Physics.Raycast(origin, direction, out hit, distance, layer))
		    {
			    return new RaycastPoint()
			    {
				    point = hit.point,
				    normal = hit.normal,
				    distance = hit.distance,
				    name = hit.transform.name
			    };
		    }

		    return null;
	    }
    
	    public static Vector3 TurnToDirection(Vector3 normal, Vector3 characterForward)
	    {
	        // Crossing the surface normal with world up gives a horizontal direction along the
	        // surface, e.g. normal (1,0,0) gives (0,0,1), and a straight-up normal gives zero.
	        var dir = Vector3.Cross(normal, Vector3.up);
	        var angle = Vector3.Angle(dir, characterForward);
	
	        // Angle is unsigned from 0 to 180, so dir is flipped when it points over 90 degrees
	        // away from characterForward, e.g. forward (0,0,-1) turns (0,0,1) into (0,0,-1).
	        if (angle < -90 || angle > 90)
	            dir *= -1;
	        return dir;
	    }

        /// <summary>
        /// Prefers the clip on layer 1, then layer 0, and gives "idle" for a null animator or when
        /// neither layer has clip info; only the first clip listed for a layer is read.
        /// </summary>
        public static string GetCurrentStateName(Animator animator)
        {
            if (animator == null)
            {
                return "idle";
            }

            //如果存在有第二层的状态机
            if (animator.layerCount > 1)
            {
                //获取第二层的状态机信息
                var secondAnimatorClipInfo = animator.GetCurrentAnimatorClipInfo(1);

                //如果是第二层状态机无状态
                if (secondAnimatorClipInfo == null || secondAnimatorClipInfo.Length == 0)
                {

                    //获取第一层的剪辑信息
                    var animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);

                    //如果第一层信息为空则默认返回idle
                    if (animatorClipInfo == null || animatorClipInfo.Length == 0)
                    {
                        return "idle";
                    }
                    else
                    {
                        return animatorClipInfo[0].clip.name;
                    }
                }
                else
                {
                    //如果第二层被附带动作，则返回
                    return secondAnimatorClipInfo[0].clip.name;
                }
            }
            else
            {
                //若第二层没有状态机，只有一层
                var animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);

                //如果第一层信息为空则默认返回idle
                if (animatorClipInfo == null || animatorClipInfo.Length == 0)
                {
                    return "idle";
                }
                else
                {
                    return animatorClipInfo[0].clip.name;
                }
            }
        }

        /// <summary>
        /// Checks tran and then each ancestor, returning the nearest match or null once the root
        /// has none.
        /// </summary>
        public static T GetEntityComponent<T>(Transform tran) where T:MonoBehaviour
        {
            var t = tran.GetComponent<T>();
            if (t != null)
            {
                return t;
            }
            if (tran.parent == null)
            {
                return null;
            }
            return GetEntityComponent<T>(tran.parent);
        }
    }

    public class RaycastPoint
    {
	    public Vector3 point;
	    public Vector3 normal;
	    public float distance;
	    public string name;
    }
}
