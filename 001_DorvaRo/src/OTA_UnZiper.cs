/*
 * Holds the completion event type that both decompressors send as CommonUnZipCallback.
 */
using System;
using System.Collections.Generic;
using CommonUtilities;
using DorvaRo;
using Horizon.Resource;

// 仅用于PCK先解压到缓存目录中

public class OTA_UnZiper
{
	#region Private Members

    private DateTime timeStart;
    public Dictionary<string, Horizon.Action<System.Object>> _UnZipFileDict = new Dictionary<string, Horizon.Action<System.Object>>();

    private List<string> _pckFiles = new List<string>();

    public class UnZipCompleteEvent: DorvaRo.Event 
	{
        /// <summary>
        /// The finished job, which the base class looks up by UnZipPckInfo equality.
        /// </summary>
        public UnZipPckInfo fileName;

        public UnZipCompleteEvent(string name)
            : base(name)
        {
        }
    }
	#endregion
}
