/*
 * Schedules pck decompression jobs for the zip and 7z subclasses. ExecuteUnZip queues a
 * UnZipPckInfo with its callback and starts at most one waiting job per call on the thread pool,
 * while fewer than the allowed number are running. A subclass's UnZipThreadFunc sends a
 * CommonUnZipCallback event when it is done. OnZipCompleted then runs the callbacks, frees the
 * slot and calls ExecuteUnZip again to start the next waiting job. Init must run first so the
 * handlers are registered.
 */
using System;
using ICSharpCode.SharpZipLib;
using System.Threading;
using System.Collections.Generic;
using Horizon;

// 异步解压线程基类

public abstract class MultiThreadUnCompressBase
{
	#region Protected Members
    private DateTime _startTime;

    /// <summary>
    /// 子线程执行函数（根据不同压缩算法实现不同的功能）
    /// </summary>
    public abstract void UnZipThreadFunc(System.Object param);
    public UnZipType _unZipType = UnZipType.SevenZip;

    #endregion

	#region Private Members

	/// <summary>
	/// Jobs waiting for a free slot, in arrival order. _unZippingSet holds the running jobs, and
	/// _unZipCallbackDict holds every job, waiting or running, with its combined callbacks.
	/// </summary>
	private Queue<UnZipPckInfo> _unZipWaitingQueue = new Queue<UnZipPckInfo>();
	protected Dictionary<UnZipPckInfo, UnZipPckInfo> _unZippingSet = new Dictionary<UnZipPckInfo, UnZipPckInfo>();
	private Dictionary<UnZipPckInfo, Horizon.Action<System.Object> > _unZipCallbackDict = new Dictionary<UnZipPckInfo, Horizon.Action<System.Object>>();

	// 默认为1
	private int _maxUnZiperThreadCount = 1;


	#endregion

	#region Public Methods

    // pck文件解压加锁，共享资源
    public static System.Object Locker = new System.Object();
	public static System.Object LockerFile = new System.Object();

	protected MultiThreadUnCompressBase() 
    {
	}

    // 继承类需要先调用
    public virtual void Init() 
	{
        // The start time feeds TotalTime in the completion log. The handlers are unregistered
        // before they are registered, so a repeated Init keeps one of each.
        _startTime = DateTime.Now;

		// 覆盖原有的消息监听器 
		App.EventMgr.UnRegisterHandler ("CommonUnZipCallback", OnZipCompleted);
		App.EventMgr.UnRegisterHandler ("OnMultiThreadUnZipProgress", OnMultiThreadUnZipProgress);

		// 这2个事件是统一底层抛出来的事件
		App.EventMgr.RegisterHandler ("CommonUnZipCallback", OnZipCompleted);
		App.EventMgr.RegisterHandler ("OnMultiThreadUnZipProgress", OnMultiThreadUnZipProgress);
    }

	/// <summary>
	/// 解压zip包
	/// </summary>
	/// <param name="fileName">zip包的全路径</param>
	/// <param name="callback">解压后的回调</param>
	public void ExecuteUnZip(string fileName, string entryName, ZipThreadType threadType = ZipThreadType.ONE, Horizon.Action<System.Object> callback = null)
	{
		ExecuteUnZip (fileName, callback, entryName, threadType);
	}

	public void ExecuteUnZip(string fileName = null, Horizon.Action<System.Object> callback = null, string entryName = null, ZipThreadType threadType = ZipThreadType.ONE)
	{        		
		// 检查回调函数，相同的fileName和entryName的回调加入回调列表中，否则加入队列
		if (fileName != null) {
			// A job already known for the same pck file is not queued again. Its callback is
			// merged in only when the entry name also matches; otherwise this call logs and
			// returns.
			foreach (var element in _unZipCallbackDict) {
				if (element.Key.pckName == fileName) {
					UnityEngine.Debug.LogError ("Duplicate unzip file name = " + fileName);
					if (element.Key.entryName == entryName) {
						_unZipCallbackDict [element.Key] += callback;
					}
					return;
				}
			}
			UnZipPckInfo tempPckInfo = new UnZipPckInfo (fileName, entryName, threadType);
			if (!_unZipCallbackDict.ContainsKey (tempPckInfo)) {
				// 先把fileName加入队列
				_unZipWaitingQueue.Enqueue (tempPckInfo);
				// 把回调加入map中
				_unZipCallbackDict.Add (tempPckInfo, callback);
			} else {
				_unZipCallbackDict [tempPckInfo] += callback;
			}
		}
		
		// Also runs when fileName is null, which is how OnZipCompleted starts the next waiting
		// job.
		var freePckInfo = FindFreeZipFile ();
		if (freePckInfo == null) {
			HDebug.Log ("freePckInfo is zero to uncompress");
			return;
		}
		freePckInfo.SetStartTime ();
		if ( !_unZippingSet.ContainsKey (freePckInfo)) {
			// 如果没有正在解压队列中没有这个文件
			_unZippingSet.Add (freePckInfo, freePckInfo);
			// 开始启动解压线程
			UnityEngine.Debug.LogError("BeforeZip path = " + freePckInfo.pckName + ", "+ this);
			HDebug.LogError("Begin uncompress fileName : " + freePckInfo.pckName + ", entryName : " + (freePckInfo.entryName == null ? "null": freePckInfo.entryName));
            // 会在工作线程里面执行包合并操作，并不影响主线程
            System.Threading.ThreadPool.QueueUserWorkItem(UnZipThreadFunc, freePckInfo);
		}
	}

	private UnZipPckInfo FindFreeZipFile()
	{
		// 线程队列中如果没有pck文件需要解压，则返回null
		if (_unZipWaitingQueue.Count == 0) 
		{
			return null;
		}

		// 选择合适的线程个数
		_maxUnZiperThreadCount = ChooseThreadCount ();

		// 每次如果解压线程中还是处于执行中，则返回null
		if (_unZippingSet.Count >= _maxUnZiperThreadCount) 
		{
			// All slots are busy, so the job stays queued until a completion calls ExecuteUnZip
			// again.
			return null;
		}

		var freePckInfo = _unZipWaitingQueue.Dequeue();
		return freePckInfo;
	}

	#endregion

	#region Private Methods

	// 根据线程类型选择线程个数
	public int ChooseThreadCount() {
		// Returns 1 if any known job, waiting or running, is of type ONE, and 2 otherwise. With
		// only TWO-type jobs, a second one starts while the first runs; a single ONE-type job
		// keeps all jobs to one at a time.
		foreach (var element in _unZipCallbackDict.Keys) {
			if (element.zipThreadType == ZipThreadType.ONE) {
				return 1;
			}
		}
		return 2;
	}

	private void OnMultiThreadUnZipProgress(DorvaRo.Event e)
	{
		var evt =  e as UnZipProgressEvent;
		// Forwards only the progress value; the event's file name is dropped.
		App.Notifier.SendNotification("PostUnZippingProgress", new object[]{ evt.progress });
	}

	private void OnZipCompleted(DorvaRo.Event e)
	{	
		var unziper_fileName = ((OTA_UnZiper.UnZipCompleteEvent)e).fileName;
		// Only a job still in the running set is handled, so a repeated completion for the same
		// job does nothing beyond trying to start the next one.
		if (_unZippingSet.ContainsKey(unziper_fileName))
		{
			var timeSpan = _unZippingSet[unziper_fileName].GetUnZipTimeSpan();
			string spanString = "Completed!---> fileName : " + _unZippingSet[unziper_fileName].pckName + ", entryName : " + (_unZippingSet[unziper_fileName].entryName == null ? "null": _unZippingSet[unziper_fileName].entryName) +" , CostTime : " + timeSpan.TotalSeconds +", TotalTime : " + ((DateTime.Now - _startTime).TotalSeconds);
			HDebug.LogError (spanString);
			if (_unZipCallbackDict.ContainsKey (unziper_fileName)) 
			{
				if (_unZipCallbackDict [unziper_fileName] != null) 
				{
					// Callbacks receive the finished UnZipPckInfo and run before the job leaves
					// the running set.
					_unZipCallbackDict [unziper_fileName] (unziper_fileName);
				}
				// 移除回调
				_unZipCallbackDict.Remove (unziper_fileName);
			}
			// 移除正在解压集合
			_unZippingSet.Remove (unziper_fileName);
		}
		// 启动下一轮解压
		ExecuteUnZip ();
	}

	#endregion
}
