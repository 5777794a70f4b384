/*
 * Nested wall-clock timing in which each Begin pushes a start time and label, and each End pops
 * the most recent one and logs the elapsed seconds. Calls therefore pair up last-in first-out, so
 * an inner timing must end before an outer one.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Horizon;
public class TimeSpanInfo
{
    public System.DateTime _startTime;
    public string timeInfo;
};
public class TimeRecorder
{
    public static Stack<TimeSpanInfo> _timeStack = new Stack<TimeSpanInfo>();
    public static void Begin(string recordInfo = null)
    {
        TimeSpanInfo two = new TimeSpanInfo();
        two._startTime = System.DateTime.Now;
        two.timeInfo = recordInfo;
        if (_timeStack != null)
        {
            _timeStack.Push(two);
        }
    }
    public static void End(bool isRedLog=false, bool isNGUIDebug = false)
    {
        // An End with no open Begin returns without logging instead of throwing on an empty stack.
        if (_timeStack.Count <= 0)
        {
            return;
        } 
        TimeSpanInfo two = _timeStack.Pop();
        if (!isRedLog)
        {
            HDebug.Log(two.timeInfo + ", usetime == " + (System.DateTime.Now - two._startTime).TotalSeconds);
        }
        else
        {
            HDebug.LogError(two.timeInfo + ", usetime == " + (System.DateTime.Now - two._startTime).TotalSeconds);
        }
    }
}
