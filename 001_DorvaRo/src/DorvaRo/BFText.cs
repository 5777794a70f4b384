/*
 * A UI Text subclass whose enable and disable overrides only call the base.
 */
namespace DorvaRo
{
    public class BFText : UnityEngine.UI.Text
    {
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
