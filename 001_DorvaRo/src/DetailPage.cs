/*
 * Describes older movie detail page data: per-definition video entries with play and download
 * URLs, plus extras, screenshots and a subtitle path, held in OldDetailMoviePageVO's data field.
 */
using UnityEngine;
using DG.Tweening;

public class OldVideoAttrs
{
    public string hdid;
    public string size;
    public string play_url;
    public string download_url;
}

public class OldDetailMoviePageData : BaseDetailPageData
{
    public string[] extra;
    public string duration;
    public OldVideoAttrs[] video_attrs;
    public string subtitle_file;
    public string[] screenshot;
    public string pro_heading;
    public LandscapeUrlVO landscape_url;
}

public class OldDetailMoviePageVO : BaseNetVO
{
    public OldDetailMoviePageData data;
}
