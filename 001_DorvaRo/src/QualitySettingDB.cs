/*
 * Keeps device quality profiles in shared dictionaries and mirrors them to the
 * DeviceQualitySetting table in the ClientData cache. GetDeviceQsData, also reached through
 * InitData, loads the table and fills the device, memory-default and render-default dictionaries.
 * SaveDeviceQsData updates one device both in memory and in the stored table.
 */
using System.Collections.Generic;

public class QualitySettingDB : PersitentBase
{
	
	
	#region data
	public const string _tableName = "DeviceQualitySetting.txt";
	private Dictionary<string, DeviceQualityInfo> _deviceQsDict;
	private Dictionary<string, DeviceMemoryQualityDetail> _MemoryQsDefaultDict;
	private Dictionary<string, DeviceRenderQualityDetail> _RenderQsDefaultDict;
	public object lockObj = new object();
	#endregion of data
	
	#region Constructors
	/// <summary>
	/// The dictionaries are stored by reference, so the caller sees every entry this class adds.
	/// </summary>
	public QualitySettingDB(Dictionary<string, DeviceQualityInfo> deviceQsDict,Dictionary<string, DeviceMemoryQualityDetail> memQsDict, Dictionary<string, DeviceRenderQualityDetail> renderQsDict)
	{
		_deviceQsDict = deviceQsDict;
		_MemoryQsDefaultDict = memQsDict;
		_RenderQsDefaultDict = renderQsDict;
	}
	#endregion of Constructors
	
	#region public functions
	/// <summary>
	/// Inits the data.
	/// </summary>
	/// <returns> 读取本地设备列表缓存 (<see cref="DeviceInfo"/>).</returns>
	public DeviceInfo InitData() {
		return GetDeviceQsData();
	}
	
	/// <summary>
	/// Writes the given DeviceInfo as the whole table, with no merge.
	/// </summary>
	public void SaveDevaceQsData(DeviceInfo device) {
		SaveDataReplace<DeviceInfo>(_tableName, device);
	}
	
	/// <summary>
	/// Saves the device qs data.
	/// </summary>
	/// <param name="oneDeviceQsInfo">One device qs info.</param>
	public void SaveDeviceQsData(DeviceQualityInfo oneDeviceQsInfo) {
		//更新内存缓存
		UpdateDeviceData(oneDeviceQsInfo);
		
		//更新读取的本地缓存
		DeviceInfo deviceInfo = this.GetData<DeviceInfo>(_tableName);
		// A missing table or device array starts from an empty list, so the first save creates the
		// table.
		if (deviceInfo == null) {
			deviceInfo = new DeviceInfo();
		}
		if (deviceInfo.device == null) {
			deviceInfo.device = new DeviceQualityInfo[0];
		}
		
		bool includeFlag = false;
		// There is no break, so every stored entry with the same deviceName is replaced; the
		// device is appended only when none matched.
		for (int i=0; i<deviceInfo.device.Length; i++) {
			if (oneDeviceQsInfo.deviceName == deviceInfo.device[i].deviceName) {
				deviceInfo.device[i] = oneDeviceQsInfo;
				includeFlag = true;
			}
		}
		if (!includeFlag // 本地设备列表中没有包含待存储设备
		    ) {			
			//将这个待存储设备加入本地设备列表 
			List<DeviceQualityInfo> inList = new List<DeviceQualityInfo> (deviceInfo.device);
			inList.Add (oneDeviceQsInfo);
			deviceInfo.device = inList.ToArray();
		}
		this.SaveDataReplace<DeviceInfo>(_tableName, deviceInfo);		
	}
	
	public void UpdateDeviceData(DeviceQualityInfo oneDeviceQsInfo) {
		if (oneDeviceQsInfo != null) {
			if(!_deviceQsDict.ContainsKey(oneDeviceQsInfo.deviceName)) {
				_deviceQsDict.Add(oneDeviceQsInfo.deviceName,oneDeviceQsInfo);
			}
			else {
				_deviceQsDict[oneDeviceQsInfo.deviceName]= oneDeviceQsInfo;
			}
		}
	}
	
	public DeviceInfo GetDeviceQsData() {		
		DeviceInfo deviceInfo = GetData<DeviceInfo>(_tableName);
		if(deviceInfo == null) {
			return null;
		}
		
		DeviceQualityInfo[] deviceList = deviceInfo.device;
		if (deviceList != null) {
			for (int i=0;i<deviceList.Length;i++) {
				// Only missing keys are added, so entries already in memory win over the file. For
				// example, a device updated by UpdateDeviceData keeps its new values when the
				// table is reloaded.
				if(!_deviceQsDict.ContainsKey(deviceList[i].deviceName)) {
					_deviceQsDict.Add(deviceList[i].deviceName,deviceList[i]);
				}
			}
		}
		DeviceMemoryQualityDetail[] memoryFQs = deviceInfo.default_memory_qs_detail;
		if (memoryFQs != null) {
			for(int i=0;i<memoryFQs.Length;i++) {
				if(!_MemoryQsDefaultDict.ContainsKey(memoryFQs[i].memory_qs_name)) {
					_MemoryQsDefaultDict.Add(memoryFQs[i].memory_qs_name, memoryFQs[i]);				
				}
			}
		}
		DeviceRenderQualityDetail[] renderFQs = deviceInfo.default_render_qs_detail;
		if (renderFQs != null) {
			for (int i=0;i<renderFQs.Length;i++) {
				if(!_RenderQsDefaultDict.ContainsKey(renderFQs[i].render_qs_name)) {
					_RenderQsDefaultDict.Add(renderFQs[i].render_qs_name, renderFQs[i]);
				}
			}
		}
		return deviceInfo;
	}
	#endregion of public functions
	
}
