// Stand-in for the Unity editor (UnityEditor.Editor, CustomEditor): custom inspectors; there is no editor here, so they only keep their target.
using System;

namespace UnityEditor
{
    public class Editor : UnityEngine.ScriptableObject
    {
        /// <summary>The object being inspected.</summary>
        public UnityEngine.Object target { get; set; }

        public virtual void OnInspectorGUI()
        {
            DrawDefaultInspector();
        }

        /// <summary>No inspector is drawn; returns false (nothing changed).</summary>
        public bool DrawDefaultInspector()
        {
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class CustomEditor : Attribute
    {
        public CustomEditor(Type inspectedType) : this(inspectedType, false) { }

        public CustomEditor(Type inspectedType, bool editorForChildClasses)
        {
            this.inspectedType = inspectedType;
            this.editorForChildClasses = editorForChildClasses;
        }

        public Type inspectedType { get; private set; }
        public bool editorForChildClasses { get; private set; }
        public bool isFallback { get; set; }
    }
}
