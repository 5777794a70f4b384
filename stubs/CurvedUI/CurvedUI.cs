// Stand-in for CurvedUI (CurvedUI.CurvedUIVertexEffect, CurvedUISettings, CurvedUIRaycaster): plain components that keep what is set; nothing is curved.
using UnityEngine;

namespace CurvedUI
{
    public class CurvedUIVertexEffect : MonoBehaviour
    {
        public bool CurvingRequired { get; set; }

        // How many times the mesh was marked for re-curving.
        public int DirtyCount { get; private set; }

        public void SetDirty()
        {
            DirtyCount++;
        }
    }

    public class CurvedUISettings : MonoBehaviour
    {
    }

    public class CurvedUIRaycaster : MonoBehaviour
    {
    }
}
