namespace DorvaRo
{
    /// <summary>
    /// Resource type of a downloaded item (LocalData.type), the server's content type: 3 is a
    /// panorama roam picture set, 6 and 7 are games (both open the game detail view).
    /// </summary>
    public enum GameDownloadItemType
    {
        Picture = 3,
        QuickGame = 6,
        VRGame = 7,
    }
}
