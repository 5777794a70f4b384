using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class FlyScreenItem
{
    /// <summary>
    /// 获得文件根目录
    /// </summary>
    public string Rootpath;
    /// <summary>
    ///  文件名
    /// </summary>
    public string name;
    /// <summary>
    ///  URI
    /// </summary>
    public string parentUrl;
    /// <summary>
    ///  Size:4,3604,1199 MB
    /// </summary>
    public string sizeOrCount;
    /// <summary>
    ///  本地路径URI
    /// </summary>
    public string  uri;
    /// <summary>
    ///  DMC IP地址
    /// </summary>
    public string ItemTag;

    public string pic_url;
}
/// <summary>
/// A file entry filled from LitJson data.
/// </summary>
public class FlyContentData : FlyScreenItem
{
    public FlyContentData() { }
    /// <summary>
    /// All seven keys are read with no presence check, so every field is expected in each entry.
    /// </summary>
    public void SetItemInfo(JsonData data)
    {
        Rootpath = data["Rootpath"].ToString();
        name = data["name"].ToString();
        uri = data["uri"].ToString();
        parentUrl = data["parentUrl"].ToString();
        ItemTag = data["ItemTag"].ToString();
        sizeOrCount = data["sizeOrCount"].ToString();
        pic_url = data["pic_url"].ToString();
    }
    /// <summary>
    /// Parses a JSON array into entries and returns them. Input that is not an array yields no entries.
    /// </summary>
    public List<object> SetItemsInfo(string deviceJson)
    {
        DebugHelper.LogWarning("FlyContentData,SetItemsInfo");
        List<object> datas = new List<object>();
        JsonData json = JsonMapper.ToObject(deviceJson);
       if(json.IsArray)
       {
           for (int i = 0; i < json.Count; i++)
           {

               FlyContentData temp = new FlyContentData();
               temp.SetItemInfo(json[i]);
               datas.Add(temp);
           }
       }
       Debug.LogWarning("datas count " + datas.Count);
       return datas;
    }
}
public class FlyScreenResource : MonoBehaviour {
    public Texture2D icon_folder_back;
    public Texture2D icon_folder;
    public Texture2D icon_device;

	void Start () {
	
	}

}
