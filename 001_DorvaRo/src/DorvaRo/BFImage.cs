/*
 * An Image subclass with a name string; each time it is enabled it marks its layout, vertices and
 * material dirty, so it is rebuilt and redrawn.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DorvaRo
{
    public class BFImage : Image
    {
        public string ImageName;
        BFImageConfig _imageConfig;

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
