/// <summary>
/// Content type of a server item (its "type" field, parsed as int). Detail pages are 1 (Movie) to
/// 8 (Topic), in the order DetailViewCenterAction maps them; 9 is a channel page; 10, 11 and 14
/// are list pages (ChannelColumnCenterAction); -1 is content that the client itself provides.
/// </summary>
public enum GlobalContentype
{
    ClientContent = -1,
    Movie = 1,
    Topic = 8,
    Channel = 9,
    Bangdan = 10,
    Category = 11,
    CollumnNav = 14,
}

/// <summary>
/// Sub type of a server item (its "subtype" field, parsed as int). For ClientContent: 1 a list with
/// its filter (ChannelColumnCenterAction), 2 the history page (RecommandLeftView), 3 the local page
/// (HomeLocalViewAction). 22 (launch an app) has no name. The other values are not in the
/// project; they are kept distinct.
/// </summary>
public enum GlobalContentSubtype
{
    ListMore = 1,
    History = 2,
    UserOwnLocal = 3,
    UserOwnLocal_Download = 4,
    ComputerFeiping = 5,
    Remommandtype = 7,
    OpenOnline360VideoDirectly = 20,
    OpenOnline2DVideoDirectly = 21,
    PicOnline360Directly = 23,
    PicOnline360ManyouDirectly = 24,
    OpenLocalUnknownVideoDirectly = 25,
    OpenLocal360ManyouDirectly = 26,
    LiveDirectly = 27,
}
