/// <summary>
/// String codes for the supported languages: English, Japanese and Chinese.
/// </summary>
class LangDef
{
    public const string LANG_EN = "en";            // 英文

    public const string LANG_JP = "jp";            // 日文

    public const string LANG_CN = "cn";            // 中文
};
