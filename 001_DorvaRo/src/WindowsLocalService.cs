using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

#if UNITY_STANDALONE_WIN
using System.IO;

class WindowsLocalService : WindowsServiceBase, ILocalService
{
    private string _TestFlyCallbackJson = string.Empty;

    private string _TestlocalCallbackJson =
	"[\n" +
							"                                        {\"name\":\"testname11111111\",\"lastModigy\":\"12\",\"length\":\"9\",\"size\":\"3.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"                                        {\"name\":\"testname22222222\",\"lastModigy\":\"13\",\"length\":\"4871\",\"size\":\"4.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"                                        {\"name\":\"testname33333333\",\"lastModigy\":\"14\",\"length\":\"3601\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"                                        {\"name\":\"testname44444444\",\"lastModigy\":\"15\",\"length\":\"2345\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"file:///storage/aaa/ff\",\"type\":\"0\"},\n" +
						"\t\t\t\t\t\t\t\t\t\t{\"name\":\"testname55555555\",\"lastModigy\":\"16\",\"length\":\"100\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname66\",\"lastModigy\":\"17\",\"length\":\"101\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname77\",\"lastModigy\":\"27\",\"length\":\"102\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname88\",\"lastModigy\":\"25\",\"length\":\"103\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname99\",\"lastModigy\":\"24\",\"length\":\"120\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname10\",\"lastModigy\":\"23\",\"length\":\"220\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname11\",\"lastModigy\":\"32\",\"length\":\"210\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname12\",\"lastModigy\":\"42\",\"length\":\"222\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname13\",\"lastModigy\":\"52\",\"length\":\"440\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname14\",\"lastModigy\":\"43\",\"length\":\"333\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
						"{\"name\":\"testname15\",\"lastModigy\":\"44\",\"length\":\"444\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname16\",\"lastModigy\":\"46\",\"length\":\"111\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname17\",\"lastModigy\":\"47\",\"length\":\"555\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname18\",\"lastModigy\":\"48\",\"length\":\"422\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname19\",\"lastModigy\":\"65\",\"length\":\"6333\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname20\",\"lastModigy\":\"53\",\"length\":\"122\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname21\",\"lastModigy\":\"58\",\"length\":\"2323\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname22\",\"lastModigy\":\"59\",\"length\":\"434\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname23\",\"lastModigy\":\"66\",\"length\":\"5553\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname24\",\"lastModigy\":\"63\",\"length\":\"987\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname25\",\"lastModigy\":\"30\",\"length\":\"1011\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname26\",\"lastModigy\":\"88\",\"length\":\"2022\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname27\",\"lastModigy\":\"111\",\"length\":\"3231\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname28\",\"lastModigy\":\"222\",\"length\":\"5243\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname29\",\"lastModigy\":\"333\",\"length\":\"76\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname30\",\"lastModigy\":\"414\",\"length\":\"54\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname31\",\"lastModigy\":\"155\",\"length\":\"56\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname32\",\"lastModigy\":\"615\",\"length\":\"47\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname33\",\"lastModigy\":\"662\",\"length\":\"388\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname34\",\"lastModigy\":\"3636\",\"length\":\"844\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +
							"{\"name\":\"testname35\",\"lastModigy\":\"757\",\"length\":\"955\",\"size\":\"5.0M\",\"path\":\"0\",\"thumbPath\":\"0\",\"type\":\"0\"},\n" +

"\n                                    ]";


    public WindowsLocalService()
    {
    }

    //Get video data to show.
    public void GetVideoData()
    {
        WindowsProxy.Instance.sendLocalVideoJSONArray(_TestlocalCallbackJson);
    }

    //Delete video.
    public bool DeleteFile(string path)
    {
        return true;
    }

    //Get Video Type
    public void GetVideoType(string videoPath)
    {
        //1,3D.2 非3D
        WindowsProxy.Instance.sendGetVideoTypeCompleted(1);
    }

    //取深3D目录下面的视频
    public void GetFlyScreenData()
    {
        string path = @"G:\3DTest";
        DirectoryInfo root = new DirectoryInfo(path);
        FileSystemInfo[] fileInfo = root.GetFileSystemInfos();
        FlyScreenItem item = null;
        List<FlyScreenItem> list=new List<FlyScreenItem>();

        for (int i = 0; i < fileInfo.Length; i++)
        {
              item=new FlyScreenItem();
              item.Rootpath = @"G:\3DTest";
              item.ItemTag = fileInfo[i].Extension.Length == 0 ? "true" : "false";   //true为目录;false为文件
              item.pic_url = fileInfo[i].Name;  //图片的地址
              item.uri = fileInfo[i].FullName;   //文件的地址
              item.parentUrl = path;   //文件或目录的父目录地址
              if (item.ItemTag == "true")
              {
                  DirectoryInfo d1 = new DirectoryInfo(fileInfo[i].FullName);
                  FileSystemInfo[] fileInfos = d1.GetFileSystemInfos();
                  item.sizeOrCount = fileInfos.Length.ToString();
              }
              else
              {
                  FileInfo fi = new FileInfo(fileInfo[i].FullName);
                  item.sizeOrCount = (fi.Length/1024/1024).ToString()+" M";
              }
              item.name = fileInfo[i].Name;   //视频名称

              list.Add(item);
        }


        string value = JsonMapper.ToJson(list);
        UnityEngine.Debug.LogError(value);

        WindowsProxy.Instance.sendFlyScreen(value);
        UnityEngine.Debug.LogError("GetFlyScreenData");
    }


    public void GetFlyScreenType(string videoPath)
    {
        String p = videoPath;
        Debug.LogError("videoPath=" + videoPath);
  
        string path = p;
        DirectoryInfo root = new DirectoryInfo(path);
        FileSystemInfo[] fileInfo = root.GetFileSystemInfos();
        FlyScreenItem item = null;
        List<FlyScreenItem> list = new List<FlyScreenItem>();

        for (int i = 0; i < fileInfo.Length; i++)
        {
            item = new FlyScreenItem();
            item.Rootpath = @"G:\3DTest";
            item.ItemTag = fileInfo[i].Extension.Length == 0 ? "true" : "false";   //true为目录;false为文件
            item.pic_url = fileInfo[i].Name;  //图片的地址
            item.uri = fileInfo[i].FullName;   //文件的地址
            item.parentUrl = videoPath;   //文件或目录的父目录地址
            if (item.ItemTag == "true")
            {
                DirectoryInfo d1 = new DirectoryInfo(fileInfo[i].FullName);
                FileSystemInfo[] fileInfos = d1.GetFileSystemInfos();
                item.sizeOrCount = fileInfos.Length.ToString();
                item.parentUrl = d1.Parent.ToString(); 
            }
            else
            {
                FileInfo fi = new FileInfo(fileInfo[i].FullName);
                item.sizeOrCount = (fi.Length / 1024 / 1024).ToString() + " M";
            }
            item.name = fileInfo[i].Name;   //视频名称

            list.Add(item);
        }


        string value = JsonMapper.ToJson(list);
        UnityEngine.Debug.LogError(value);

        WindowsProxy.Instance.sendFlyScreen(value);
        UnityEngine.Debug.LogError("GetFlyScreenType");
    }

    public void GetFlyScreenForward(string url)
    {
    }
    public void GetFlyScreenBack()
    {
    }

    public void InitFlyScreen()
    {
    }

    public void FreshDevices() { }

    public void GetDeviceResources(string id, bool flag) { }

    public void CheckSokect(string ip) { }

    public bool GetFlyScreenCurrent()
    {
        return false;
    }

    public string GetDeviceURL()
    {
        return string.Empty;
    }

}

#endif
