/*
 * Empty MonoBehaviour whose Start method contains no code.
 */
using UnityEngine;

public class YitijiChecker : MonoBehaviour {

	void Start () {
    }
}
