/*
 * Market home view that registers HomeMarketViewAction as its notification handler when it is
 * bound.
 */
using Horizon;
using UnityEngine;
using DorvaRo;
namespace DorvaRo
{
    public class HomeMarketView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            this.RegisterAction(typeof(HomeMarketViewAction).Name);
        }
    }
}
