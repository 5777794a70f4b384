/*
 * Describes topic detail data with title, thumbnails, description, source and list URL. Unlike the
 * other detail pages, it does not extend BaseDetailPageData.
 */
using UnityEngine;

public class DetailTopicData
{
    public string res_id;
    public string title;
    public string subtitle;
    public string[] thumb_pic_url;
    public string type;
    public string desc;
    public string source;
    public string list_url;
    public LandscapeUrlVO landscape_url;
}

public class DetailTopicPageVO :BaseNetVO
{
    public DetailTopicData data;
}
