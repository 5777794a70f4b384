/*
 * Custom inspector for EditorModeShowCollider that adds nothing, so the default drawing applies.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(EditorModeShowCollider))]
public class EditorModelObstacle : Editor
{
    
}
