using UnityEngine;
using DG.Tweening;

/// <summary>
/// One playable segment of an album, with start and end kept apart from duration.
/// </summary>
public class VideoPlayInfo
{
    public int vid;
    public int seq;
    public int seq_no;
    public string play_url;
    public string slice_path;
    public int duration;
    public string title;
    public int start;
    public int end;
}

/// <summary>
/// Album of an episodic title; maxseq and videos together describe its episodes.
/// </summary>
public class DetailMovieAlbum
{
    public int albumid;
    public string hdtype;
    public int maxseq;
    public VideoPlayInfo[] videos;
}

/// <summary>
/// Current movie detail format. Numeric ids are ints here, while typeid and year stay strings, so
/// the JSON has to match these types.
/// </summary>
public class DetailMoviePageData : BaseDetailPageData
{
    public int id;                      // 视频 id
    public string typeid;               // 种类 折叠块对应合集类型：合集、系列、电视连续剧 等等
    public string description;          // 视频 描述
    public string brief;                // 视频简介
    public int maxseq;                  // 最大片头序列（电视剧集数）
    public int total;                   // 视频总数量
    public int finish;                  // 视频完成数量
    public string seq_str;              // 集（截图： 全集）
    public string directors;            // 导演
    public string actors;               // 演员
    public string writers;              // 编剧
    public string posters;              // 制片人
    public string authors;              // 原著
    public string voices;               // 配音演员
    public string year;                 // 年份
    public string area;                 // 地区
    public string cate;                 // 类别（截图： 导演）
    public int coopMovieid;             // 合作电影 id 
    public string play_time;            // 放映时间
    public string update_brief;			// 最新资讯（2016年05月05日）
    public string television;			// 电视台（浙江卫视）
    public string pic;                  // 图片
    public string hpic;                 // 横版图片 width:800 height:450
    public float score_float;           // 评分（浮点）
    /// <summary>
    /// movie_type is an int code, 1 to 4 as listed here, so compare it against numbers, not
    /// strings.
    /// </summary>
    public int movie_type;              // 1.电影 2.合集（含负电影） 3.合集（无负电影） 4.其他
    public int is_3d;
    public int duration;
    public DetailMovieAlbum[] albums;   // 专辑数组
    public LandscapeUrlVO landscape_url;
}

/// <summary>
/// dataEx carries view parameters that travel alongside the detail payload.
/// </summary>
public class DetailMoviePageVO : BaseNetVO
{
    public VideoViewparam dataEx;
    public DetailMoviePageData data;
}
