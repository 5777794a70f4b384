/*
 * Describes live broadcast detail data: start and end times, expiry, online viewer count, review
 * link, thumbnails and per-definition video entries, carried in DetailLivePageVO's data field. All
 * scalar values are strings.
 */
using UnityEngine;
using DG.Tweening;

// 详情页视频数据
public class DetailLiveData : BaseDetailPageData
{
    public string score_count;
    public string video_dimension;
    public string[] screenshot;
    public string is_panorama;
    public string operation_type;

    public string live_start_time;
    public string live_end_time;

    public string expire_time;
    public string onlineview_count;

    public string review_id;
    public string review_url;

    public string[] thumb_pic_url;
    public PanoramaVideoAttrs[] video_attrs;

    public string headwear;
    public LandscapeUrlVO landscape_url;
}

public class DetailLivePageVO : BaseNetVO
{
    public DetailLiveData data;
}
