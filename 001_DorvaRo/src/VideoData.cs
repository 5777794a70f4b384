/*
 * Turns video descriptions from the server, local files and stored history into the player's
 * models, and maps between the codes those sources use. OnlineVideoPlayHistory is one play-history
 * record, read from a JsonData object and written back by ToJson under the same keys.
 * VideoDataUtils decodes detail-page objects into OLVideoDetail or LiveSteamInfo. Each usable play
 * URL becomes an album or quality entry, and entries without one are skipped. It also offers
 * lookups between brightness levels, quality labels, bitrates, 3D layouts, render models and
 * history codes. The static DirtyData flag is shared state, reset at the start of each
 * DecodeDetail call and read later in that same call.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;
using LitJson;
using System;

/// <summary>
/// A viewing-history entry for one online video, including where playback stopped.
/// </summary>
public class OnlineVideoPlayHistory
{
    /// <summary>
    /// Only Id, Name and PictureUrl are set here; other properties keep their defaults, zero for
    /// numbers and null for strings, until assigned.
    /// </summary>
    public OnlineVideoPlayHistory(int id, string name, string pictureUrl)
    {
        Id = id;
        Name = name;
        PictureUrl = pictureUrl;
    }

    /// <summary>
    /// Every key is read and parsed without checks, so a missing key or a non-numeric value throws.
    /// </summary>
    public OnlineVideoPlayHistory(JsonData data)
    {
        Id = int.Parse(data["movie_id"].ToString());
        Name = data["movie_title"].ToString();
        SetCount = int.Parse(data["total"].ToString());
        PictureUrl = data["movie_img"].ToString();
        VPictureUrl = data["movie_img_vertical"].ToString();
        PlayUrl = data["play_url"].ToString();
        // Duration and TypeId are floats, so they are parsed as float here.
        Duration = float.Parse(data["duration"].ToString());
        VideoDuration = int.Parse(data["video_duration"].ToString());
        TypeId = float.Parse(data["typeid"].ToString());
        // byte.Parse also throws when the value is outside 0 to 255.
        Is3D = byte.Parse(data["is_3d"].ToString());
        LastPlayDate = long.Parse(data["lastPlayDate"].ToString());
        LastSetIndex = int.Parse(data["lastIndex"].ToString());
        LastPlayProgress = int.Parse(data["lastPlaytime"].ToString());
        Finished = byte.Parse(data["finish"].ToString());
        LastestSet = data["seq_str"].ToString();
        Score = data["score"].ToString();
        IssueTime = data["play_time"].ToString();
        Category = data["cate"].ToString();
        Actors = data["actors"].ToString();
        Topic = data["video_title"].ToString();
    }

    /// <summary>
    /// Id, Name and PictureUrl have private setters, so only the constructors fill them.
    /// </summary>
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string PictureUrl { get; private set; }
    public string VPictureUrl { get; set; }
    public int SetCount { get; set; }
    public string PlayUrl { get; set; }
    public float Duration { get; set; }
    public int VideoDuration { get; set; }
    public float TypeId { get; set; }
    public byte Is3D { get; set; }

    public long LastPlayDate { get; set; }
    public int LastSetIndex { get; set; }
    public int LastPlayProgress { get; set; }
    public byte Finished { get; set; }

    public string LastestSet { get; set; }
    public string Score { get; set; }
    public string IssueTime { get; set; }
    public string Category { get; set; }
    public string Actors { get; set; }
    public string Topic { get; set; }

    /// <summary>
    /// Produces a JSON object under the same keys the JsonData constructor reads. Numbers go in
    /// through string.Format without quotes. A null text field becomes an empty pair of quotes,
    /// because EscapeJson passes null through and string.Format writes null as nothing.
    /// </summary>
    public string ToJson()
    {
        // The string is built by hand. Quotes and backslashes in text fields are escaped, and
        // Score is written as a number, without quotes. Placeholders 18
        // and 19 appear out of order but match the argument list.
        string json = string.Format(
            "{{\"movie_id\":{0}, \"movie_title\":\"{1}\", \"movie_img\":\"{2}\", \"duration\":{3}, \"video_duration\":{18}," +
            "\"typeid\":{4}, \"is_3d\":{5}, \"lastPlayDate\":{6}, \"lastIndex\":{7}, \"lastPlaytime\":{8}, \"finish\":{9}, \"seq_str\":\"{10}\"," +
            " \"score\":{11}, \"play_time\":\"{12}\", \"play_url\":\"{13}\", \"cate\":\"{14}\", \"actors\":\"{15}\",\"video_title\":\"{16}\"," +
            " \"total\":{17}, \"movie_img_vertical\":\"{19}\"}}",
            Id, EscapeJson(Name), EscapeJson(PictureUrl), Duration, TypeId, Is3D, LastPlayDate, LastSetIndex, LastPlayProgress, Finished, EscapeJson(LastestSet),
            Score, EscapeJson(IssueTime), EscapeJson(PlayUrl), EscapeJson(Category), EscapeJson(Actors), EscapeJson(Topic), SetCount, VideoDuration, EscapeJson(VPictureUrl));

        // The whole serialized record goes to the debug log on every call.
        DebugHelper.Log("zl->temp:" + json);
        return json;
    }

    /// <summary>
    /// Only backslashes and double quotes are escaped; other characters are written unchanged.
    /// </summary>
    private static string EscapeJson(string s)
    {
        if (s == null)
            return null;
        // Backslashes are doubled before quotes are escaped, otherwise the backslash added for
        // each quote would be doubled too. Example: a"b\c becomes a\"b\\c.
        return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
}

/// <summary>
/// Static decoders and lookup tables with no instance state; DirtyData and UseSlice are the only
/// fields shared between calls besides BrightnessValue.
/// </summary>
public class VideoDataUtils
{
    /// <summary>
    /// GetBrightValue indexes this by the integer value of VideoBrightness, and GetBrightType reads
    /// entries 2 and 3 as thresholds, so changing a value also moves those boundaries.
    /// </summary>
    public static int[] BrightnessValue = new int[] { 0, 255, 150, 74 };

    /// <summary>
    /// Set when an album reports more than 1000 episodes. While true, DecodeDetail takes set counts
    /// and episode numbers from positions in the video array instead of the server fields.
    /// </summary>
    private static bool DirtyData = false;
    /// <summary>
    /// When true, a video's slice_path is used in preference to its play_url.
    /// </summary>
    private static bool UseSlice = true;

    /// <summary>
    /// Builds an OLVideoDetail with one AlbumData per album and one VideosData per video that has a
    /// usable URL. total is corrected on vo.data before any field is copied.
    /// </summary>
    public static OLVideoDetail DecodeDetail(DetailMoviePageVO vo)
    {
        DirtyData = false;//假定数据是合法信任的

        //3d视频属性错误,做修正。
        if (vo.data.total < vo.data.maxseq)
        {
            // Example: total 10 with maxseq 12 gives TotalSet 12, so TotalSet never ends below
            // maxseq.
            vo.data.total = vo.data.maxseq;
        }

        DetailMoviePageData detailData = vo.data;
        OLVideoDetail detail = new OLVideoDetail();
        detail.Id = detailData.id;
        detail.Name = detailData.title;
        detail.MovieTypeId = detailData.typeid;
        detail.TotalSet = detailData.total;
        detail.hpic = detailData.hpic;
        // The server's is_3d number is cast directly, so its values must match Video3DType's
        // numeric values.
        detail.video3DType = (Video3DType)detailData.is_3d;
        detail.Albums = new List<AlbumData>();

        bool hdAbility = true;
        for (int index = 0; index < detailData.albums.Length; index++)
        {
            DetailMovieAlbum album = detailData.albums[index];
            if (!hdAbility && album.hdtype.Equals("4k"))
            {
                continue;
            }

            AlbumData albumData = new AlbumData();
            albumData.AlbumId = album.albumid;
            albumData.HdType = album.hdtype;

            albumData.SetCount = album.maxseq;
            //个别脏数据处理--- killzone on playstation 4
            if (albumData.SetCount > 1000)
            {
                DirtyData = true;
                // Example: maxseq 5000 with 40 videos gives SetCount 40.
                albumData.SetCount = album.videos.Length;
            }

            albumData.VideoDatas = new List<VideosData>();
            for (int i = 0; i < album.videos.Length; i++)
            {
                VideoPlayInfo playInfo = album.videos[i];
                VideosData videoData = new VideosData();
                string playUrl;
                // IsSlice records which of the two fields supplied the URL.
                if (UseSlice && !string.IsNullOrEmpty(playInfo.slice_path))
                {
                    playUrl = playInfo.slice_path;
                    videoData.IsSlice = true;
                }
                else
                {
                    playUrl = playInfo.play_url;
                    videoData.IsSlice = false;
                }
                if (string.IsNullOrEmpty(playUrl))
                {
                    Debug.LogError(detail.Id + " = " + albumData.HdType + " play url is null ! " + playInfo.seq);
                    // A skipped video leaves no entry, so VideoDatas can be shorter than the
                    // videos array.
                    continue;
                }

                videoData.Id = playInfo.vid;
                videoData.Seq = playInfo.seq;
                //个别脏数据处理--- killzone on playstation 4
                if (DirtyData)
                {
                    // The number is the 1-based array position, counting skipped videos, so the
                    // third element gets 3 even if an earlier one was dropped.
                    videoData.Seq = (i + 1);
                }
                videoData.Title = playInfo.title;
                // Every stored URL carries SysDef.LOCAL_CACHE_ASSET_PATH as a prefix.
                videoData.PlayUrl = SysDef.LOCAL_CACHE_ASSET_PATH + playUrl;
                DebugHelper.Log(">Play url: " + videoData.PlayUrl);
                videoData.Start = playInfo.start;
                videoData.End = playInfo.end;
                albumData.VideoDatas.Add(videoData);
            }
            detail.Albums.Add(albumData);
        }

        return detail;
    }

    /// <summary>
    /// Builds an OLVideoDetail for a panoramic video. Each definition in video_attrs becomes its
    /// own album holding a single video, and TotalSet and MovieTypeId carry no information.
    /// </summary>
    public static OLVideoDetail DecodePanoramaDetail(PanoramaDetailMoviePageVO vo)
    {
        PanoramaDetailMoviePageData detailData = vo.data;
        OLVideoDetail detail = new OLVideoDetail();
        detail.Id = Convert.ToInt32(detailData.res_id);
        detail.Name = detailData.title;
        detail.MovieTypeId = String.Empty;
        detail.TotalSet = 0;//no use for panorama video
        if(vo.data.thumb_pic_url != null && vo.data.thumb_pic_url.Length > 0)
        {
            // Only the first thumbnail is used; with none, hpic stays unset.
            detail.hpic = vo.data.thumb_pic_url[0];
        }
        // Dimension 3 gives left-right 3D and 2 gives top-bottom 3D. Every other combination,
        // including dimension 1 with panorama 4, ends as Video2D.
        if (Convert.ToInt32(detailData.video_dimension) == 3)
        {
            detail.video3DType = Video3DType.VideoLR3D;
        }
        else if (Convert.ToInt32(detailData.video_dimension) == 2)
        {
            detail.video3DType = Video3DType.VideoUD3D;
        }
        else if (Convert.ToInt32(detailData.video_dimension) == 1 && Convert.ToInt32(detailData.is_panorama) == 4)
        {
            detail.video3DType = Video3DType.Video2D;
        }
        else //容错。
        {
            detail.video3DType = Video3DType.Video2D;
        }
        DebugHelper.Log(">> detail: video3dType: " + detailData.video_dimension);
        detail.Albums = new List<AlbumData>();

        bool hdAbility = true;
        for (int index = 0; index < detailData.video_attrs.Length; index++)
        {
            PanoramaVideoAttrs album = detailData.video_attrs[index];
            // && binds tighter than ||, so an entry is skipped when its URL is empty, or when its
            // definition_id is "7" and hdAbility is false.
            if (string.IsNullOrEmpty(album.play_url) || 
                album.definition_id.Equals("7") && !hdAbility)//7为4k；
            {
                Debug.LogError(detail.Name + " play url is null ! " + album.definition_name);
                continue;
            }
            if (!hdAbility && album.definition_name.Equals("4k"))
            {
                continue;
            }

            // These albums get no AlbumId or SetCount, and their one video gets no Id, Seq, title
            // or time range.
            AlbumData albumData = new AlbumData();
            albumData.HdType = album.definition_name;

            albumData.VideoDatas = new List<VideosData>();
            VideosData videoData = new VideosData();
            videoData.PlayUrl = SysDef.LOCAL_CACHE_ASSET_PATH + album.play_url;
            DebugHelper.Log(">Play url: " + videoData.PlayUrl);
            albumData.VideoDatas.Add(videoData);
            detail.Albums.Add(albumData);
        }

        return detail;
    }

    public static LocalVideoDetail DecodeLocalDetail(DorvaRo.LocalData data)
    {
        LocalVideoDetail detail = new LocalVideoDetail
        {
            name = data.name,
            videoPath = data.videoPath,
            sourceType = data.sourceType
        };

        return detail;
    }

    /// <summary>
    /// Builds a LiveSteamInfo with fixed RoomStatus 1 and SteamStatus 2 and a 3D layout chosen by
    /// the same rules as DecodePanoramaDetail. It adds one quality entry per definition that has a
    /// URL.
    /// </summary>
    public static LiveSteamInfo DecodeLiveStream(DetailLivePageVO detailLivePageVO)
    {
        LiveSteamInfo liveSteamInfo = new LiveSteamInfo();
        bool hdAbility = Services.PublicService.GetHDAbility();
        
        liveSteamInfo.RoomStatus = 1;
        liveSteamInfo.SteamStatus = 2;
        if (Convert.ToInt32(detailLivePageVO.data.video_dimension) == 3)
        {
            liveSteamInfo.Is3D = Video3DType.VideoLR3D;
        }
        else if (Convert.ToInt32(detailLivePageVO.data.video_dimension) == 2)
        {
            liveSteamInfo.Is3D = Video3DType.VideoUD3D;
        }
        else if (Convert.ToInt32(detailLivePageVO.data.video_dimension) == 1 && Convert.ToInt32(detailLivePageVO.data.is_panorama) == 4)
        {
            liveSteamInfo.Is3D = Video3DType.Video2D;
        }
        else //容错。
        {
            liveSteamInfo.Is3D = Video3DType.Video2D;
        }

        for (int index = 0; index < detailLivePageVO.data.video_attrs.Length; index++)
        {
            PanoramaVideoAttrs album = detailLivePageVO.data.video_attrs[index];
            // Here the 4k check asks Services.PublicService.GetHDAbility() again for each entry
            // rather than using the value read above.
            if (string.IsNullOrEmpty(album.play_url) ||
                album.definition_id.Equals("7") && !Services.PublicService.GetHDAbility())//7为4k；
            {
                Debug.LogError(detailLivePageVO.data.title + " play url is null ! " + album.definition_name);
                continue;
            }
            if (!hdAbility && album.definition_name.Equals("4k"))
            {
                continue;
            }

            LiveSteamQuality liveSteamQuality = new LiveSteamQuality();
            liveSteamQuality.Quality = album.definition_name;
            // Unlike the decoders above, the live URL is stored as given, without the local cache
            // prefix.
            liveSteamQuality.SteamUrl = album.play_url;
            liveSteamInfo.QualityList.Add(liveSteamQuality);

        }

        return liveSteamInfo;
    }
    /// <summary>
    /// Requests a live detail page through CommonDetailViewProxy and hands the result to
    /// liveAction. When the proxy returns null, or liveAction is null, nothing is called, so the
    /// caller gets no signal of failure.
    /// </summary>
    public static void DecodeLiveVO(string url, Action<DetailLivePageVO> liveAction)
    {
        App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailLivePageInfo(url, (DetailLivePageVO detailVo) =>
        {

            if (detailVo != null)
            {
                if (liveAction != null)
                {
                    liveAction(detailVo);
                }
            }
        });
    }

    /// <summary>
    /// Returns true only when a history entry with this exact name exists and its videoType is
    /// anything other than 1; a missing entry gives false.
    /// </summary>
    public static bool Is360VideoInHistory(string videoName)
    {
        HistoryData historyData = Services.HistoryService.ReadLocalHistoryByName(videoName);
        if (historyData != null)
        {
            if (historyData.videoType != 1)
            {
                return true;
            }
        }
        return false;
    }
	
    public static int GetBrightValue(VideoBrightness type)
    {
        // A value outside the array's four indexes throws IndexOutOfRangeException.
        return BrightnessValue[(int)type];
    }

    /// <summary>
    /// With the current table the thresholds are 74 + 50 = 124 and 150 + 50 = 200. Example: 100
    /// gives Dark, 180 gives Soft, 200 or 255 gives Bright, and negative values give Dark.
    /// </summary>
    public static VideoBrightness GetBrightType(int value)
    {
        if (value < BrightnessValue[3] + 50)
            return VideoBrightness.Dark;
        else if (value < BrightnessValue[2] + 50)
            return VideoBrightness.Soft;
        else
            return VideoBrightness.Bright;
    }

    /// <summary>
    /// With show false the result is the key GetQualityEnum accepts, so the two round-trip for
    /// every quality except None, whose "none" maps back to Q720P. With show true it is the display
    /// label. Unlisted values give an empty string.
    /// </summary>
    public static string GetQualityStr(VideoQuality type, bool show = false)
    {
        switch (type)
        {
            case VideoQuality.None:
                return "none";
            case VideoQuality.QAuto:
                return show ? "自动" : "auto";
            case VideoQuality.Q240P:
                return show ? "240P" : "240";
            case VideoQuality.Q480P:
                return show ? "480P" : "480";
            case VideoQuality.Q720P:
                return show ? "720P" : "720";
            case VideoQuality.Q1080P:
                return show ? "1080P" : "1080";
            case VideoQuality.Q4K:
                return show ? "4K" : "4k";
        }

        return string.Empty;
    }

    /// <summary>
    /// Always starts with an auto entry whose mBits is -1. It then sorts each bitrate into one
    /// quality and keeps only the first bitrate seen per quality, in input order. 240P is never
    /// produced, and bits must not be null.
    /// </summary>
    public static List<VideoSliceQuality> ParseSliceQualitys(int[] bits)
    {
        List<VideoSliceQuality> result = new List<VideoSliceQuality>();
        
        //auto
        VideoSliceQuality auto = new VideoSliceQuality();
        auto.mBits = -1;
        auto.mQuality = VideoQuality.QAuto;
        result.Add(auto);

        // 解析各种码流
        for (int index = 0; index < bits.Length; index++)
        {
            int bit = bits[index];
            VideoSliceQuality quality = new VideoSliceQuality();
            // Buckets: below 1,400,000 is 480P, below 2,500,000 is 720P, below 3,800,000 is 1080P,
            // anything higher is 4K. Example: [3000000, 1000000, 2000000, 1200000] gives auto,
            // 1080P 3000000, 480P 1000000, 720P 2000000; 1200000 is dropped as a second 480P.
            if (bit < 1400000)//480P
            {
                quality.mQuality = VideoQuality.Q480P;
                quality.mBits = bit;
            }
            else if (bit < 2500000)//720P
            {
                quality.mQuality = VideoQuality.Q720P;
                quality.mBits = bit;
            }
            else if (bit < 3800000)//1080P
            {
                quality.mQuality = VideoQuality.Q1080P;
                quality.mBits = bit;
            }
            else
            {
                quality.mQuality = VideoQuality.Q4K;
                quality.mBits = bit;
            }
            if (!result.Exists(p => p.mQuality == quality.mQuality))
            {
                result.Add(quality);
            }
        }

        return result;
    }

    /// <summary>
    /// An unrecognised quality string is treated as 720P, through GetQualityEnum's default.
    /// </summary>
    public static int ParseSliceBits(int[] bits, string quality)
    {
        VideoQuality type = GetQualityEnum(quality);
        return ParseSliceBits(bits, type);
    }

	/// <summary>
	/// Returns -1 for null bits, for a quality absent from the parsed list, and for QAuto, whose
	/// entry carries -1.
	/// </summary>
	public static int ParseSliceBits(int[] bits,VideoQuality quality){
        if (bits == null)
            return -1;
        List<VideoSliceQuality> list = ParseSliceQualitys(bits);
        VideoSliceQuality tmp = list.Find(p => p.mQuality == quality);
        if (tmp == null)
            return -1;
        return tmp.mBits;
	}

    /// <summary>
    /// Accepts the keys GetQualityStr writes with show false; any other string, including null,
    /// gives Q720P.
    /// </summary>
    public static VideoQuality GetQualityEnum(string quality)
    {
        switch (quality)
        {
            case "auto":
                return VideoQuality.QAuto;
            case "240":
                return VideoQuality.Q240P;
            case "480":
                return VideoQuality.Q480P;
            case "720":
                return VideoQuality.Q720P;
            case "1080":
                return VideoQuality.Q1080P;
            case "4k":
                return VideoQuality.Q4K;
        }
        return VideoQuality.Q720P;
    }

    public static Video3DType GetVideo3DTypeEnum(int localVideoType)
    {
        // The int is cast without a range check; undefined values fall through to Video2D.
        return GetVideo3DTypeEnum((LocalVideoType)localVideoType);
    }

    /// <summary>
    /// Panoramic types map to the same layout as their flat counterparts: mono panoramas give
    /// Video2D, stacked ones VideoUD3D and side-by-side ones VideoLR3D. Unlisted values give
    /// Video2D.
    /// </summary>
    public static Video3DType GetVideo3DTypeEnum(LocalVideoType localVideoType)
    {
        switch (localVideoType)
        {
            case LocalVideoType.MJVideoPictureTypeSingle:
                return Video3DType.Video2D;
            case LocalVideoType.MJVideoPictureTypeSideBySide:
                return Video3DType.VideoLR3D;
            case LocalVideoType.MJVideoPictureTypeStacked:
                return Video3DType.VideoUD3D;
            case LocalVideoType.MJVideoPictureTypePanorama360:
                return Video3DType.Video2D;
            case LocalVideoType.MJVideoPictureTypePanorama3603DStacked:
                return Video3DType.VideoUD3D;
            case LocalVideoType.MJVideoPictureTypePanorama3603DSide:
                return Video3DType.VideoLR3D;
            case LocalVideoType.MJVideoPictureTypePanorama360Cube:
                return Video3DType.Video2D;
            case LocalVideoType.MJVideoPictureTypePanorama1803DSide:
                return Video3DType.VideoLR3D;
        }

        return Video3DType.Video2D;
    }

    /// <summary>
    /// Chooses the mesh the video is projected on. Any type not listed, including the flat
    /// side-by-side and stacked ones, falls back to Mode_Sphere360.
    /// </summary>
    public static VideoModelType GetVideoModelTypeEnum(LocalVideoType localVideoType)
    {
        switch (localVideoType)
        {
            case LocalVideoType.MJVideoPictureTypePanorama360:
            case LocalVideoType.MJVideoPictureTypePanorama3603DStacked:
            case LocalVideoType.MJVideoPictureTypePanorama3603DSide:
                return VideoModelType.Mode_Sphere360;
            case LocalVideoType.MJVideoPictureTypePanorama1803DSide:
                return VideoModelType.Mode_Sphere180;
            case LocalVideoType.MJVideoPictureTypePanorama360Cube:
                return VideoModelType.Mode_Box;
            case LocalVideoType.MJVideoPictureTypeSingle:
                return VideoModelType.Mode_Rect;
        }

        return VideoModelType.Mode_Sphere360;
    }

    /// <summary>
    /// Field names match the JSON keys JsonFx reads into them, so renaming a field stops it being
    /// filled.
    /// </summary>
    public class AudioSteamInfo
    {
        public string handler_name;
        public int index;
    }

    public class AudioSteamDetail
    {
        public AudioSteamInfo[] streams;
    }

    /// <summary>
    /// Deserializes the stream list and labels every track whose handler_name is empty or
    /// "default", numbering them from 1 in array order. Example: default, "English", "" gives the
    /// first and third tracks numbers 1 and 2. The array is changed in place and returned; null or
    /// empty input returns null.
    /// </summary>
    public static AudioSteamInfo[] ParseVideoSteamInfo(string str)
    {
        int idenx = 1;
        if (!string.IsNullOrEmpty(str) )
        {
            AudioSteamDetail detail = JsonFx.Json.JsonReader.Deserialize<AudioSteamDetail>(str);
            for (int index = 0; index < detail.streams.Length; index++)
            {
                AudioSteamInfo info = detail.streams[index];
                if (string.IsNullOrEmpty(info.handler_name) || info.handler_name.Equals("default"))
                {
                    info.handler_name = "「未知音轨" + idenx + "」";
                    idenx++;
                }
            }
            return detail.streams;
        }
        return null;
    }

    /// <summary>
    /// Maps dimension and panorama codes to a layout and mesh. "0", or "1" with "2", gives a 2D
    /// sphere; "1"/"4" gives a 2D box; "2"/"2" a top-bottom sphere; "3"/"3" a left-right 180-degree
    /// sphere; other pairs fall to a 2D sphere. dimension must not be null, and is_Pano must not be
    /// null once dimension is "1", "2" or "3".
    /// </summary>
    public static VideoViewparam JudgeVideoViewparam(string dimension, string is_Pano)
    {
        VideoViewparam resutlt = new VideoViewparam();
        if ( dimension.Equals("0"))
        {
            resutlt.mVideo3DType =  Video3DType.Video2D;
            resutlt._videoModelType =  VideoModelType.Mode_Sphere360;
            return resutlt;
        }
        else if ( dimension.Equals("1"))
        {
            if (is_Pano.Equals("2"))
            {
                resutlt.mVideo3DType =  Video3DType.Video2D;
                resutlt._videoModelType =  VideoModelType.Mode_Sphere360;
                return resutlt;
            }
            else if (is_Pano.Equals("4"))
            {
                resutlt.mVideo3DType =  Video3DType.Video2D;
                resutlt._videoModelType =  VideoModelType.Mode_Box;
                return resutlt;
            }
            // Other is_Pano values with dimension "1" return here, before the 2D sphere fields at
            // the end are set.
            return resutlt;
        }
        else if (dimension.Equals("2"))
        {
            if( is_Pano.Equals("2"))
            {
                resutlt.mVideo3DType =  Video3DType.VideoUD3D;
                resutlt._videoModelType =  VideoModelType.Mode_Sphere360;
                return resutlt;
            }
        }
        else if ( dimension.Equals("3"))
        {
            if(is_Pano.Equals("3"))
            {
                resutlt.mVideo3DType =  Video3DType.VideoLR3D;
                resutlt._videoModelType =  VideoModelType.Mode_Sphere180; 
                return resutlt;
            }
        }
        resutlt.mVideo3DType =  Video3DType.Video2D;
        resutlt._videoModelType =  VideoModelType.Mode_Sphere360;
        return resutlt;
    }

    /// <summary>
    /// Inverse of HistoryTo3DType: Video2D is 1, VideoUD3D 2, VideoLR3D 3; any other value is
    /// stored as 1.
    /// </summary>
    public static int ToHistory3DType(Video3DType type)
    {
        switch (type)
        {
            case Video3DType.Video2D:
                return 1;
            case Video3DType.VideoUD3D:
                return 2;
            case Video3DType.VideoLR3D:
                return 3;
        }
        return 1;
    }

    /// <summary>
    /// Codes other than 1, 2 and 3 read back as Video2D.
    /// </summary>
    public static Video3DType HistoryTo3DType(int type)
    {
        switch (type)
        {
            case 1:
                return Video3DType.Video2D;
            case 2:
                return Video3DType.VideoUD3D;
            case 3:
                return Video3DType.VideoLR3D;
        }
        return Video3DType.Video2D;
    }

}
