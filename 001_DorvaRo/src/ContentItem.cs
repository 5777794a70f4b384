/*
 * Component that attaches an arbitrary data object to its GameObject.
 */
using UnityEngine;
using DorvaRo;

public class ContentItem : MonoBehaviour {

	public object Data;

}
