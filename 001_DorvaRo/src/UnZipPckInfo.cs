/*
 * Identifies one decompression job by pck name and optional entry name, and times it.
 */
using System;

// 待解压的pck信息
public class UnZipPckInfo
{
    public string pckName;
    public string entryName;
    public ZipThreadType zipThreadType;

    /// <summary>
    /// Set by SetStartTime when the job leaves the queue, and GetUnZipTimeSpan measures from it.
    /// </summary>
    private DateTime startTime;

    public UnZipPckInfo(string pckName, string entryName, ZipThreadType zipThreadType)
    {
        this.pckName = pckName;
        this.entryName = entryName;
        this.zipThreadType = zipThreadType;
    }

    public void SetStartTime()
    {
        startTime = DateTime.Now;
    }

    public TimeSpan GetUnZipTimeSpan()
    {
        return DateTime.Now - startTime;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (!obj.GetType().Equals(GetType()))
        {
            return false;
        }
        var other = (UnZipPckInfo)obj;
        // Two infos are equal when their pck names match and their entry names match, with both
        // null counting as a match. Thread type and start time are ignored, so the infos work as
        // dictionary keys for the same job.
        if (entryName == null && other.entryName == null && other.pckName == pckName)
        {
            return true;
        }
        if (entryName != null && other.pckName != null && other.pckName == pckName && other.entryName == entryName)
        {
            return true;
        }
        return false;
    }

    public override int GetHashCode()
    {
        int pckHash = 0;
        int entryHash = 0;
        if (pckName != null)
        {
            pckHash = pckName.GetHashCode();
        }
        if (entryName != null)
        {
            entryHash = entryName.GetHashCode();
        }
        // Null parts hash as 0. This is consistent with Equals, since equal infos share both
        // names.
        return pckHash + entryHash;
    }
}
