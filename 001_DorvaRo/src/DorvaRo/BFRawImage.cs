using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// RawImage that rebuilds its graphics on every enable so curved-UI meshes stay current.
    /// </summary>
    public class BFRawImage : RawImage
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
