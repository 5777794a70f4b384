using UnityEngine;
using DG.Tweening;

/// <summary>
/// 大j竖版资源数据格式
/// </summary>
public class LandscapeUrlVO
{
    // 竖版导航视频播放界面资源包
    public string contents;
    // 竖版导航资源包
    public string nav;
}
