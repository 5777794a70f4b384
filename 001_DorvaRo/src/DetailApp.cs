/*
 * Describes the data for an app detail page. DetailAppPageData adds icon, size, package, version,
 * download and image fields to BaseDetailPageData, and DetailAppPageVO carries it in its data
 * field.
 */
using UnityEngine;
using DG.Tweening;

public class DetailAppPageData : BaseDetailPageData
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

public class DetailAppPageVO : BaseNetVO
{
    public DetailAppPageData data;
}
