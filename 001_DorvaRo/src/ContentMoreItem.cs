/*
 * Component that attaches an arbitrary data object to its GameObject.
 */
using UnityEngine;

public class ContentMoreItem : MonoBehaviour {
    public object Data;
}
