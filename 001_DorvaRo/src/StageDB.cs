/*
 * Caches stage records by sn in a caller-owned dictionary and persists them as the StageDB table
 * under ClientData. Loading fills only missing keys; saving merges the given list into memory and
 * rewrites the table from the whole dictionary.
 */
using System.Collections.Generic;

public class StageDB : PersitentBase {
    #region data
    public const string _tableName = "StageDB.txt";

    private	Dictionary<int, StageInfo> _stageDict;

	public object lockObj = new object();
    #endregion of data
    #region Constructors
    public StageDB(Dictionary<int, StageInfo> stageDict) {
        _stageDict = stageDict;
    }

    #endregion of Constructors

    #region public functions
    /// <summary>
    /// Inits the data.
    /// </summary>
    public void InitData() {
        GetStageData();
    }

    /// <summary>
    /// Saves the stage data.
    /// </summary>
    /// <param name="stageList">Stage list.</param>
    public void SaveStageData(List<StageInfo> stageList) { 
        //更新内存缓存
        UpdateStageData(stageList);
		
        //更新读取的本地缓存
        List<StageInfo> stageInfoList = new List<StageInfo>(_stageDict.Count);
		// Writes every cached stage, not only stageList, so the table ends up as the union of
		// earlier loads and this update.
		foreach(StageInfo stageInfo in _stageDict.Values){
			stageInfoList.Add(stageInfo);
		}

        SaveDataReplace<List<StageInfo>>(_tableName, stageInfoList);
    }

    public void UpdateStageData(List<StageInfo> stageList) {
        if (stageList != null) {
            for (int i = 0; i < stageList.Count; i++) {
                if (!_stageDict.ContainsKey(stageList[i].sn)) {
                    _stageDict.Add(stageList[i].sn, stageList[i]);
                }
                else {
                    // A later entry with the same sn overwrites an earlier one.
                    _stageDict[stageList[i].sn] = stageList[i];
                }
            }
        }
    }

    public Dictionary<int, StageInfo> GetStageData() {     
        StageInfo[] StageInfoList = GetData<StageInfo[]>(_tableName);
        if (StageInfoList == null) {
            return null;
        }

        for (int i = 0; i < StageInfoList.Length; i++) {
            // Keys already in memory keep their values, and the file only fills gaps. A missing
            // table returns null and leaves the dictionary unchanged.
            if (!_stageDict.ContainsKey(StageInfoList[i].sn)) {
                _stageDict.Add(StageInfoList[i].sn, StageInfoList[i]);
            }
        }

        return _stageDict;
    }
    #endregion of public functions

}
