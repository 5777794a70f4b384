/*
 * Keeps an ordered, duplicate-free queue of archive names waiting to unzip. It mirrors the queue
 * to unzip_queue_flag.txt in the pck checker's CacheResFolder, one name per line. Init restores
 * the queue from that file, and AddQueueFlag and RemoveQueueFlag each rewrite the file. CheckUnzip
 * lets a name proceed only when it is not queued or is at the head of the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class UnZipperQueueChecker
{
    public const string UNZIP_QUEUE_FLAG_FILE = "unzip_queue_flag.txt";

    private List<string> _unZiperQueue = new List<string>();

    public void AddQueueFlag(string fileName)
    {
        if(!_unZiperQueue.Contains(fileName))
        {
            _unZiperQueue.Add(fileName);
        }
        // Saves even when nothing changed, so the file always matches the list.
        SaveToFile();
    }

    public void RemoveQueueFlag(string fileName)
    {
        if(_unZiperQueue.Contains(fileName))
        {
            _unZiperQueue.Remove(fileName);
        }
        SaveToFile();
    }

    /// <summary>
    /// 检查是否可以解压
    /// </summary>
    /// <returns><c>true</c>, if the file may be unzipped, <c>false</c> otherwise.</returns>
    /// <param name="fileName">File name.</param>
    public bool CheckUnzip(string fileName)
    {
        // Names are unique, so for a name at index 2 the first loop pass sees a different name at
        // index 0 and returns false. A name at index 0 skips the loop and returns true.
        if (_unZiperQueue.Contains(fileName))
        {
            int index = _unZiperQueue.IndexOf(fileName);
            for (int i = 0; i < index; i++)
            {
                if (_unZiperQueue[i] == fileName)
                {
                    return true;
                }else
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void Init()
    {
        string filePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, UNZIP_QUEUE_FLAG_FILE);
        if (!File.Exists(filePath))
        {
            // With no file, the queue keeps what it already holds, which is empty on a fresh
            // object.
            return;
        }
        using (StreamReader reader = new StreamReader(filePath))
        using (reader)
        {
            string fileName = string.Empty;
            while ((fileName = reader.ReadLine()) != null)
            {
                // Repeated lines are dropped, so a file listing a, b, a loads as a, b.
                if(!_unZiperQueue.Contains(fileName))
                {
                    _unZiperQueue.Add(fileName);
                }
            }
            reader.Close();
        }

    }

    void SaveToFile()
    {
        string filePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, UNZIP_QUEUE_FLAG_FILE);
        // StreamWriter replaces the old content, so removed names also disappear from disk.
        using (StreamWriter writer = new StreamWriter(filePath))
        using (writer)
        {
            foreach (var name in _unZiperQueue)
            {
                writer.WriteLine(name);
            }
            writer.Flush();
            writer.Close();
        }
    }
}
