using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Container of a pop-out's PopItems in the player settings; derived components find their items
    /// among the children and mark the current one.
    /// </summary>
    public class PopComponent : BaseItemView
    {
        public PopComponent()
        {
        }

        protected override void Start()
        {
            base.Start();
        }
    }
}
