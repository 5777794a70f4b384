using System;
using System.Collections.Generic;
using Horizon;

/// <summary>
/// Base for the JSON tables kept in the cache file system under "ClientData". Each save replaces
/// the whole file.
/// </summary>
public class PersitentBase
{	

	#region public function
	public void SaveDataReplace<T>(string tableName, T voData) {
		string json = JsonFx.Json.JsonWriter.Serialize(voData);
		App.CacheFileSys.WriteToCacheFile("ClientData", tableName, json);
	}
	
	public void SaveDataReplace(string tableName, object voData) {
		string json = JsonFx.Json.JsonWriter.Serialize(voData);
		
		App.CacheFileSys.WriteToCacheFile("ClientData", tableName, json);
	}
	
	
	
	/// <summary>
	/// Returns default(T), which is null for reference types, when no cached file exists. The
	/// isDynamic flag is not read.
	/// </summary>
	public T GetData<T>(string tableName, bool isDynamic = true) {
		string json = App.CacheFileSys.ReadFromCacheFile("ClientData", tableName);
		if(json != null) {
			T vo = JsonFx.Json.JsonReader.Deserialize<T>(json);
			return vo;
		}
		return default(T);
	}

	/// <summary>
	/// Gets the otadata.
	/// </summary>
	/// <returns>The otadata.</returns>
	/// <param name="tableName">Table name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T GetOTAData<T>(string tableName) {
		string json = App.CacheFileSys.ReadFromCacheFile("ClientData", tableName); 
		if(json == null) {
			string filePath = App.ResMgr.Loader.CacheFolder +  "/" + tableName;
			json = App.CacheFileSys.ReadFile(filePath);
		}

        if (json != null) {
            T vo = JsonFx.Json.JsonReader.Deserialize<T>(json);
            return vo;
        }
        return default(T);
	}
	
	/// <summary>
	/// Merges by sn: entries with a matching sn replace the stored ones, and new ones are appended.
	/// Duplicate sn values within updateList end with the last one. The table is read and written
	/// under "ClientData". Any exception is logged and null returned.
	/// </summary>
	public List<T> SaveDataUseID<T> (string tableName, List<T> updateList) where T : BaseKeyVO {
		try { 
			string json = App.CacheFileSys.ReadFromCacheFile("ClientData", tableName);
			if(json != null) {
				T[] serverTasks = JsonFx.Json.JsonReader.Deserialize<T[]>(json);
				List<T> taskList = new List<T>(serverTasks);
				if(taskList == null) {
					SaveDataReplace<List<T>>(tableName, updateList);
					return updateList;
				}
				foreach(T vo in updateList) {
					bool isEdit = false;
					for(int i = 0; i < taskList.Count; ++i) {
						if(taskList[i].sn == vo.sn) {
							isEdit= true;
							taskList[i] = vo;
							break;
						}
					}
					if(!isEdit){
						taskList.Add(vo);
					}
				}
				SaveDataReplace<List<T>>(tableName, taskList);
				return taskList;
			}
			else {
				SaveDataReplace<List<T>>(tableName, updateList);
				return updateList;
			}
		}
		catch(Exception e) {
			HDebug.LogError("SaveData error of vo :" + tableName + "\n" + e.ToString());
		}
		return null;
	}
	#endregion
}
