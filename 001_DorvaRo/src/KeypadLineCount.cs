using UnityEngine;

/// <summary>
/// Sits on each "LineN" row under the keypad's CommonKeyGrid and tells BFKeypad3D how many keys the
/// row takes before the next characters go to the next row.
/// </summary>
public class KeypadLineCount : MonoBehaviour
{
    public int LineItemCount;
}
