using UnityEngine;

/// <summary>
/// Extension methods on GameObject.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// Shows or hides every descendant of go named childName (go itself excluded).
    /// </summary>
    public static void SetActiveRecursive(this GameObject go, string childName, bool state)
    {
        foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
        {
            if (child.gameObject != go && child.name == childName)
            {
                child.gameObject.SetActive(state);
            }
        }
    }
}
