/*
 * Describes header navigation items with background, title, type, id and link, grouped as top_nav.
 */
using UnityEngine;
using DG.Tweening;

//页面传进来的唯一数据
public class HeadNavItemData
{
    public string bg;
    public string title;
    public string type;
    public string subtype;  //电视才用得上
    public string nav_id;
    public CommonNavItemUrlVO url;

}
//跳转其他导航界面的额外数据
public class NavDetailDatas
{
    public HeadNavItemData[] top_nav;
}
