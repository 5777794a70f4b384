using JsonFx.Json;

/// <summary>
/// One play-history record, kept by the host as JSON. type is a HistoryDataType value (0 local
/// file, 1 online video); durations and positions are in milliseconds.
/// </summary>
public class HistoryData
{
    public int type;
    public int resType;
    public string videoId;
    public string videoTitle;
    public string videoImg;
    public string videoPlayUrl;
    public string detailUrl;
    public int videoType;
    public int video3dType;
    public int playType;
    public int audioTrack;
    public string videoClarity;
    public int videoSet;
    public int lastSetIndex;
    public int playDuration;
    public int totalDuration;
    public int playFinished;

    public HistoryData()
    {
    }

    public HistoryData(int type)
    {
        this.type = type;
    }
}

/// <summary>
/// A page of history as the host sends it. Each record is the JSON string written by WriteHistory,
/// or the record object itself. status 1 means success; total counts the records over all pages.
/// </summary>
public class HistoryDataListJson
{
    public int status;
    public int total;
    public object[] data;
}

/// <summary>
/// A page of history with its records parsed.
/// </summary>
public class HistoryDataList
{
    public int status;
    public int total;
    public HistoryData[] data;

    /// <summary>
    /// Parses each record of the host's page; empty records are left out.
    /// </summary>
    public HistoryDataList(HistoryDataListJson json)
    {
        if (json == null)
        {
            return;
        }
        status = json.status;
        total = json.total;
        if (json.data == null)
        {
            return;
        }
        var list = new System.Collections.Generic.List<HistoryData>();
        for (int i = 0; i < json.data.Length; i++)
        {
            string recordJson = json.data[i] as string;
            if (recordJson == null && json.data[i] != null)
            {
                recordJson = JsonWriter.Serialize(json.data[i]);
            }
            if (string.IsNullOrEmpty(recordJson))
            {
                continue;
            }
            HistoryData record = JsonReader.Deserialize<HistoryData>(recordJson);
            if (record != null)
            {
                list.Add(record);
            }
        }
        data = list.ToArray();
    }
}
