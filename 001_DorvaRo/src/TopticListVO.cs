/*
 * Topic list response holding a total kept as text, the list items and landscape URLs.
 */
using UnityEngine;
using DG.Tweening;

public class TopticListDatas
{
    public string total;
    //列表数据
    public CommonListItemVO[] list;
    public LandscapeUrlVO landscape_url;
}
public class TopticListVO : BaseNetVO
{
    public TopticListDatas data;
}
