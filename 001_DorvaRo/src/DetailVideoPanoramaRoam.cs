/*
 * Describes panoramic roam detail data with size, download URL and screenshots, carried in
 * PanoramaRoamDetailPageVO.
 */
using UnityEngine;
using DG.Tweening;

public class PanoramaRoamDetailPageData : BaseDetailPageData
{
    public string score_count;
    public string size;
    public string download_url;
    public string[] screenshot;
    public LandscapeUrlVO landscape_url;
}

public class PanoramaRoamDetailPageVO : BaseNetVO
{
    public PanoramaRoamDetailPageData data;
}
