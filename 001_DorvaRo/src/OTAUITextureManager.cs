/*
 * Turns UI texture names into download URLs under the shared OTA asset bundle location and passes
 * them to the base manager's loader.
 */
using Horizon.Resource;
using DorvaRo;

/// <summary>
/// UITexture热加载暂时用普通的OTA方式，因为其他地方没有UITexture的OTA。
/// </summary>
public class OTAUITextureManager : BaseOTAAssetManager
{
    public void GetAsset(string assetName, int version, AssetLoadListener callback)
    {
        string url = GetUITextureURL(assetName);
        GetAsset(assetName, url, version, callback, OTADownloaderType.PckEnableResume_Showloading);
    }

    public static string GetUITextureURL(string texutreName)
    {
        SysDef.uiTexUrl = SysDef.HTTP_RESOURCE_SERVER_URL;
        if (SysDef.uiTexUrl[SysDef.uiTexUrl.Length - 1] != '/')
        {
            SysDef.uiTexUrl += "/";
        }
        // Contains matches anywhere in the name, so "bg" becomes "bg.pck" while "bg.pck" is used
        // unchanged.
        if (!texutreName.Contains(".pck")) {
            return OTA_AssetBundle_Url + texutreName + ".pck";
        } else {
            return OTA_AssetBundle_Url + texutreName;
        }
    }
}
