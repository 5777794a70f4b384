/*
 * Holds compile-time constants: Chinese display strings for the panorama, cinema, game and live
 * labels, format strings, and a few numeric limits and string identifiers. VideoConstData and
 * PlayerPrefsKeys add a page-type tag and a stored key name.
 */
using Horizon.Resource;

namespace DorvaRo {
    public class GlobalConstData {
        //全景视频
        public const string PanoramaVideo = "全景视频";
        //全景图
        public const string PanoramaPicture = "全景图片";
        //全景漫游
        public const string PanoramaRoam = "全景漫游";
        //全景视频来源
        public const string PanoramaSource = "来源：澳大利亚旅游局";
        //全景视频费用
        public const string PanoramaFree = "免费";

        //影院电影信息导演
        public const string MovieDirector = "导演 : ";
        //影院电影信息主演
        public const string MovieStarringActor = "主演 : ";

        //游戏评价信息后缀
        public const string GameEvaluation = "条评价";

        //游戏下载次数
        public const string GameDownloadCount = "下载：{0:D}次";

        //直播 立即查看直播
        public const string LiveStatePlay = "立即查看直播";
        //直播 等待直播开始
        public const string LiveStateBefore = "等待直播开始";
        //直播 直播已结束
        public const string LiveStateAfter = "直播已结束";
        //直播 观看直播回放
        public const string LiveStatePlayback = "观看直播回放";

        /// <summary>
        /// Filter headings come first, then their option labels, numbered from 1 for the Type,
        /// Decade and Area filters.
        /// </summary>
        public const string Type = "类型";
        public const string Decade = "年代";
        public const string Area = "地区";
        public const string Type1 = "爱情";
        public const string Type2 = "动作";
        public const string Type3 = "悬疑";
        public const string Type4 = "剧情";
        public const string Type5 = "惊悚";
        public const string Type6 = "文艺";
        public const string Type7 = "动画";
        public const string Type8 = "科幻";
        public const string Type9 = "喜剧";
        /// <summary>
        /// The decade options mix plain years with decade labels, so all of them are kept as
        /// strings.
        /// </summary>
        public const string Decade1 = "2016";
        public const string Decade2 = "2015";
        public const string Decade3 = "2014";
        public const string Decade4 = "2013";
        public const string Decade5 = "90年代";
        public const string Decade6 = "00年代";
        public const string Area1 = "大陆";
        public const string Area2 = "美国";
        public const string Area3 = "韩国";
        public const string Area4 = "法国";
        public const string Area5 = "英国";
        public const int TARGET_FPS = 1000;
        public const int TARGET_FPS1 = 1000;
        public const int MaxTextNum = 88;
        public const string DownloadImage = "DownloadImage";
        public const string PlayImage = "PlayImage";
        public const int TopMaxTextNum = 66;
        public const string DefaultHeadLocalNavId = "100001";
        public const string InvalidNavID = "-1000";

        /// <summary>
        /// This is a two-argument format string. The {0:D} and {1:D} placeholders need integer
        /// arguments, because the D specifier throws FormatException for non-integer types.
        /// </summary>
        public const string VersionText = "魔镜5固件版本：MCU（{0:D}）BLE（{1:D}）";

    }

    public class VideoConstData
    {
        public const string pageTypeFromDetail = "detail";
    }

    public class PlayerPrefsKeys
    {
        public const string battleStageId = "battleStageId";
    }
}
