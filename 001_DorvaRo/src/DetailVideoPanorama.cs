/*
 * Describes panoramic video detail data. PanoramaVideoAttrs describes one definition of the video
 * with its play and download URLs. The page data lists those alongside headwear, counts, dimension
 * and pov_heading, and PanoramaDetailMoviePageVO adds a dataEx of view parameters.
 */
using UnityEngine;
using DG.Tweening;

public class PanoramaVideoAttrs
{
    public string definition_id;
    public string definition_name;
    public string size;
    public string play_url;
    public string download_url;
}

// 详情页视频数据
public class PanoramaDetailMoviePageData : BaseDetailPageData
{
    public string headwear;
    public string download_count;
    public string score_count;
    public string video_dimension;
    public string operation_type;
    public string is_panorama;
    public string[] extra;
    public string duration;
    public PanoramaVideoAttrs[] video_attrs;
    public string subtitle_file;
    public string[] screenshot;
    public string pov_heading;
    public LandscapeUrlVO landscape_url;
}

public class PanoramaDetailMoviePageVO : BaseNetVO
{
    public VideoViewparam dataEx;
    public PanoramaDetailMoviePageData data;
}
