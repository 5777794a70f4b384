/*
 * Progress event carrying a file name and a progress value.
 */
using CommonUtilities;
using DorvaRo;

// 解压进度广播事件

public class UnZipProgressEvent : DorvaRo.Event
{
    public string filename;
    public float progress;

    public UnZipProgressEvent(string name) : base(name)
    {
    }
}
