/*
 * Shows a frame rate on a UI Text, averaged over updateInterval seconds. GetNormalOldFps builds a
 * one-line stats string: frame rate, managed heap size, heap growth, app and free device memory,
 * and the time between detected collections.
 */
using UnityEngine;
using NativeLib.Core;
using System;
using UnityEngine.UI;
using System.Text;

public class FPSDisplay : MonoBehaviour
{
	private float timeA;
	//定义累积FPS  
	private float accum = 0;
	//定义刷新的次数  
	private int frames = 0;
	//定义剩余时间  
	private float timeleft;
	private float fps;

	public float updateInterval = 0.5f;

	public Text _FPSLabel;
	StringBuilder _builder = new StringBuilder();
	private float _lastMonoHeap;
	private float _lastGCtime;
	private float _GCtimeSpan;
	private string _Sect = ",";
	// Use this for initialization
	void Start()
	{
		if (_FPSLabel == null) {
			// With no label assigned, the code falls back to a Text on the same object. Update
			// skips the write if neither exists.
			_FPSLabel = GetComponent<Text>();
		}
		timeA = Time.timeSinceLevelLoad;
		timeleft = updateInterval;
	}

	float _lastUpdateDuration;
	float _lastColorTimeDuration;
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds an instantaneous rate scaled by timeScale. For example, frames of 0.02 s
		// at timeScale 1 each add 50, so the interval's average is 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		//一段时间后，检查剩余时间是否小于0
		//如果为真，说明到时间了  
		if (timeleft <= 0.0)
		{
			//求出fps=累积fps/刷新次数  
			fps = accum / frames;
			//让剩余时间加上更新周期  
			timeleft = updateInterval;
			//累积FPS重新置为0  
			accum = 0.0F;
			//刷新次数重新置为0  
			frames = 0;

			_lastUpdateDuration = Time.time;
			if (_FPSLabel != null) {
				if (Time.time - _lastColorTimeDuration > 10) {
					_lastColorTimeDuration = Time.time;
				}

				_FPSLabel.text = fps.ToString("0.0");
			}
		}
	}


	public string GetNormalOldFps()
	{
		// 1048576 bytes is one megabyte, so the heap and memory figures are in MB. The heap change
		// is divided by 1024 and is in KB.
		float a = 1048576;

		// 目前App内存占用量
		float appMMP = (float)NativePlatform.MemoryUsage() / a;

		// 设备剩余内存
		float freeMMP = (float)NativePlatform.FreeMemory() / a;
		_builder.Length = 0;

		float monoHeap = System.GC.GetTotalMemory(false);
		// 上一帧和此帧之间的GC内存变化
		float fGcSize = (monoHeap - _lastMonoHeap) / 1024f;
        _lastMonoHeap = System.GC.GetTotalMemory(false);

        // A shrinking heap means a collection ran since the last call. The gap between such drops
        // is recorded, and this call returns null instead of a string.
        if (fGcSize < 0)
        {
            _GCtimeSpan = Time.time - _lastGCtime;
            _lastGCtime = Time.time;            
            return null;
        }
        _builder.AppendFormat("{0:f2}, {1:f2}, {2:f0}, {3:f2},{4:f2}, Dur:{5:f2}",
            fps, monoHeap / a, fGcSize, appMMP, freeMMP, _GCtimeSpan);
        return _builder.ToString();
    }
}
