/*
 * Reads and writes viewing history by calling static methods on a Java class, with records
 * crossing as JSON strings that JsonFx converts to and from HistoryData. The Local and Online
 * variants are thin wrappers: reads pass a fixed HistoryDataType, and writes forward to the shared
 * method.
 */
using JsonFx.Json;
using UnityEngine;

public class AndroidHistoryService : AndroidServiceBase, IHistoryService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityHistoryBusiness";

    public AndroidHistoryService() : base("com.velnelor.mj.unity.UnityHistoryBusiness") { }

    public void ReadAllHistory(HistoryDataType type)
    {
        JavaObject.CallStatic("readAllFromHistory", (int)type);
    }

    public void ReadAllLocalHistory()
    {
        ReadAllHistory(HistoryDataType.Local);
    }

    public void ReadAllOnlineHistory()
    {
        ReadAllHistory(HistoryDataType.Online);
    }

    public HistoryData ReadHistory(string value, HistoryDataType type)
    {
        string result;
        result = JavaObject.CallStatic<string>("readFromHistory", value, (int)type);
        // A null or empty reply means no record was found, and null is returned without attempting
        // to deserialize.
        if (string.IsNullOrEmpty(result))
            return null;
        return JsonReader.Deserialize<HistoryData>(result);
    }

	public void ReadHistoryByPage (int page,int count)
	{
		JavaObject.CallStatic("queryCinemaHistory",page,count);
	}


    public HistoryData ReadLocalHistoryByName(string videoName)
    {
        return ReadHistory(videoName, HistoryDataType.Local);
    }

    public HistoryData ReadOnlineHistoryById(string videoID)
    {
        return ReadHistory(videoID, HistoryDataType.Online);
    }

    public void WriteHistory(HistoryData data)
    {
        // A null record is ignored and Java is not called.
        if (data == null)
            return;

        string json;
        json = JsonWriter.Serialize(data);
        JavaObject.CallStatic("writeToHistory", json);
    }

    public void WriteLocalHistory(HistoryData data)
    {
        // The local and online write wrappers both forward the same record unchanged, and nothing
        // in this class tags it with a HistoryDataType.
        WriteHistory(data);
    }

    public void WriteOnlineHistroy(HistoryData data)
    {
        WriteHistory(data);
    }
}
