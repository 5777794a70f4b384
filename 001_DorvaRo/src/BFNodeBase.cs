/*
 * Base component for scene nodes, with empty virtual hooks for a click and a hit position.
 */
using UnityEngine;

public class BFNodeBase : MonoBehaviour
{
    [HideInInspector] public bool HitPositon;

    public bool ShowWaiting = true;
    public virtual void OnClick()
    {
    }

    public virtual void SetHitPosition(Vector3 position)
    {
    }
}
