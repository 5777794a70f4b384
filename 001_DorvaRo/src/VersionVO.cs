/*
 * Carries page state between vertical and horizontal layouts. The vertical record holds head data,
 * navigation id, detail URL, page, video index and a local video description. The horizontal
 * record holds type, URL, title and jump data.
 */
using UnityEngine;

public class VerticalVersionHeadData
{
    public string currentNavId;
    public string headUrl;
}
public class VerticalLocalVideoData
{
    public string name;
    public string localPath;
    public string download_url;
    public string local_resource_from;
    public string video_type;
    /// <summary>
    /// Kept as text, defaulting to "0".
    /// </summary>
    public string is4k = "0";
}

public class VerticalVersionData
{
    public VerticalVersionHeadData headData;
    public CommonNavItemUrlVO landscapeUrlBean;
    public string currentNavId;
    // detail,videoList ...
    public string subActivityName;
    public string detailUrl;
    // video , movie ...
    public string type;
    /// <summary>
    /// Starts at -1 until assigned.
    /// </summary>
    public int currentPage = -1;
    public string currentVideoIndex;
    public string subType;        //1 : 官方活动 ； 2 ： 一般电视台页面
    public VerticalLocalVideoData local;
    public string pageType;
    public string online_resource_from;
}

public class HorizonalVersionData
{
    public int type;
    public int subType;
    public string url;
    public string title;
    public string resId;
    public JumpAdditionalData jaData;
}
