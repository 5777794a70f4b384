using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quality profile of this device (App.DataMgr.QualitySettingData): the entry of the
/// DeviceQualitySetting table named after the device model, with its memory and render details
/// filled in from the table's defaults by name. Without a profile, levels are chosen from the
/// device's memory.
/// </summary>
public class QualitySettingData
{
	public DeviceQualityInfo _curDeviceInfo;

	private Dictionary<string, DeviceQualityInfo> _deviceQsDict = new Dictionary<string, DeviceQualityInfo>();
	private Dictionary<string, DeviceMemoryQualityDetail> _memoryQsDefaultDict = new Dictionary<string, DeviceMemoryQualityDetail>();
	private Dictionary<string, DeviceRenderQualityDetail> _renderQsDefaultDict = new Dictionary<string, DeviceRenderQualityDetail>();
	private QualitySettingDB _db;

	public QualitySettingDB DB
	{
		get { return _db; }
	}

	/// <summary>
	/// Reads the table from the cache and picks the profile of SystemInfo.deviceModel; a missing
	/// table or device leaves _curDeviceInfo null.
	/// </summary>
	public void Init()
	{
		_db = new QualitySettingDB(_deviceQsDict, _memoryQsDefaultDict, _renderQsDefaultDict);
		_db.InitData();
		_curDeviceInfo = GetDeviceInfo(SystemInfo.deviceModel);
	}

	/// <summary>
	/// The profile of the named device with its missing details taken from the defaults named by
	/// memory_qs_name and render_qs_name, or null when the device is not listed.
	/// </summary>
	public DeviceQualityInfo GetDeviceInfo(string deviceName)
	{
		DeviceQualityInfo info;
		if(deviceName == null || !_deviceQsDict.TryGetValue(deviceName, out info) || info == null)
			return null;

		DeviceMemoryQualityDetail memory;
		if(info.detail_memory_qs == null && info.memory_qs_name != null && _memoryQsDefaultDict.TryGetValue(info.memory_qs_name, out memory))
			info.detail_memory_qs = memory;
		DeviceRenderQualityDetail render;
		if(info.detail_render_qs == null && info.render_qs_name != null && _renderQsDefaultDict.TryGetValue(info.render_qs_name, out render))
			info.detail_render_qs = render;
		return info;
	}

	/// <summary>
	/// Engine quality level by system memory: under 1 GB Fastest, under 2 GB Fast, under 3 GB
	/// Simple, under 4 GB Good, else Beautiful.
	/// </summary>
	public QualityLevel AutoChooseQualityLevel()
	{
		int memory = SystemInfo.systemMemorySize;
		if(memory < 1024)
			return QualityLevel.Fastest;
		if(memory < 2048)
			return QualityLevel.Fast;
		if(memory < 3072)
			return QualityLevel.Simple;
		if(memory < 4096)
			return QualityLevel.Good;
		return QualityLevel.Beautiful;
	}

	/// <summary>
	/// Memory level by system memory: under 1 GB Slow_Off, under 2 GB Low_Default, under 4 GB Mid,
	/// else High.
	/// </summary>
	public PQualityLevel AutoChooseMemoryLevel()
	{
		int memory = SystemInfo.systemMemorySize;
		if(memory < 1024)
			return PQualityLevel.Slow_Off;
		if(memory < 2048)
			return PQualityLevel.Low_Default;
		if(memory < 4096)
			return PQualityLevel.Mid;
		return PQualityLevel.High;
	}

	/// <summary>
	/// The device's own memory level, held at most at the profile's limit.
	/// </summary>
	public PQualityLevel GetUsedMemoryLvl(PQualityLevel limit)
	{
		PQualityLevel auto = AutoChooseMemoryLevel();
		return auto < limit ? auto : limit;
	}
}
