using System;
using UnityEngine;

namespace PrefabInPrefabAsset
{
    /// <summary>
    /// Attach this to a prefab root object which will use as prefab-in-prefab part.
    /// </summary>
    [ExecuteInEditMode]
    public class VirtualPrefab : MonoBehaviour
    {
        private void Awake()
        {
            // DestroyImmediate is needed here because deferred Destroy cannot be used in edit
            // mode; only this component is removed.
            if (!this.name.StartsWith(">PrefabInPrefab"))
            {
                // Attach this script only to the objct whose name starts with ">PrefabInPrefab".
                Debug.LogError("This is dummy script.");
                DestroyImmediate(this);
                return;
            }

            // In edit mode the placeholder object stays; in play mode the whole object is removed.
            if (Application.isPlaying)
            {
                // playing in game, destroy.
                Destroy(gameObject);
            }
        }
    }
}
