/*
 * Describes panoramic picture detail data with size, download URL, screenshots and pov_heading,
 * wrapped in PanoramaPictureDetailPageVO.
 */
using UnityEngine;
using DG.Tweening;

public class PanoramaPictureDetailPageData : BaseDetailPageData
{
    public string score_count;
    public string size;
    public string download_url;
    public string[] screenshot;
    public string pov_heading;
    public LandscapeUrlVO landscape_url;
}

public class PanoramaPictureDetailPageVO : BaseNetVO
{
    public PanoramaPictureDetailPageData data;
}
