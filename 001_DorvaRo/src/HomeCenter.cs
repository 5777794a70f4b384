/*
 * Home page response: a list of items plus landscape resource URLs.
 */
using UnityEngine;
using DG.Tweening;

public class HomeCenterDatas
{
    public CommonListItemVO[] list;
    public LandscapeUrlVO landscape_url;
}

public class HomeCenterPageVO : BaseNetVO
{
    public HomeCenterDatas data;
}
