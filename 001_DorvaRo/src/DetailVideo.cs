/*
 * Game detail data extends DetailAppPageData and redeclares every one of its fields. The new
 * fields hide the base ones, so code that reads through a DetailAppPageData reference sees the
 * base copies, not these.
 */
using UnityEngine;
using DG.Tweening;

public class GameDetailMoviePageData : DetailAppPageData
{
    public string icon_url;
    public string score_count;
    public string[] play_mode;
    public string typename;
    public string size;
    public string download_url;
    public string package_name;
    public string version;
    public string versioncode;
    public string background_url;
    public string cat_two_name;
    public string play_feature;
    public string[] bigimages;
    public LandscapeUrlVO landscape_url;
}

public class GameDetailMoviePageVO : BaseNetVO
{
    public GameDetailMoviePageData data;
}
