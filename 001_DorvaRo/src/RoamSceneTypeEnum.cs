/// <summary>
/// Numbers five asset kinds, XML through audio, as 0 to 4.
/// </summary>
public class RoamSceneTypeEnum 

{

    public enum AssetType : int

    {

        TypeXML = 0,

        TypeHotSpotTexture = 1,

        TypeAroundTexture = 2,

        TypeVideo = 3,

        TypeAudio = 4

    }





}
