/*
 * Keeps a persisted record of downloaded files in downflag1.txt under the pck checker's
 * CacheResFolder. InitIdxInfo loads the record, first creating an empty file if none exists.
 * AddToPckFile adds a line with the file's MD5 and compressed flag, and RemovePckInFlagFile drops
 * a name. Each change rewrites the whole record file.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using Horizon.Resource;

public class DownloadChecker
{
    public const string DOWNLOAD_FLAG_FILE = "downflag1.txt";

    private ResIdxFile _downIdxInfo = new ResIdxFile();

    public void AddToPckFile(string fileName)
    {

        // A name that is already recorded is left untouched, so a later download of the same name
        // does not refresh its stored hash.
        if (_downIdxInfo.Contains(fileName))
        {
            return;
        }
        string filePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, fileName);
        ResIdxLine newLine = new ResIdxLine();
        newLine.name = Path.GetFileName(filePath);
        // Returns null when the file is missing, and the line is still recorded and saved.
        newLine.checksum = GetFileChecksum(filePath);
        if (newLine.name.EndsWith(".pck"))
            newLine.compressed = true;
        else
            newLine.compressed = false;
        _downIdxInfo.SetLine(newLine.name, newLine);
        string downFlagFilePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, DOWNLOAD_FLAG_FILE);
        SaveFlagToFile(downFlagFilePath);

    }

    public bool Contains(string name)
    {
        return _downIdxInfo.Contains(name);
    }

    public void InitIdxInfo(string cachePath)
    {
        string downFlagFile = App.PckCheckerMgr.CacheResFolder + "/" + DOWNLOAD_FLAG_FILE;
        if (!File.Exists(downFlagFile))
        {
            // Creates an empty file so that Load always finds one to read.
            FileStream _fileStream = File.Create(downFlagFile);
            _fileStream.Close();
        }
        _downIdxInfo.Load(downFlagFile);
    }

    public void RemovePckInFlagFile(string fileName)
    {
        _downIdxInfo.Remove(fileName);
        string filePath = App.PckCheckerMgr.CacheResFolder + "/" + DOWNLOAD_FLAG_FILE;
        SaveFlagToFile(filePath);
    }

    string GetFileChecksum(string filePath)
    {
        MD5 md5 = MD5.Create();
        if(!File.Exists(filePath))
        {
            Debug.LogError("Get File Check sum, filePath not exist!");
            return null;
        }
        FileStream _fileStream = File.OpenRead(filePath);
        if (_fileStream == null)
            return null;
        byte[] byteChecksum = md5.ComputeHash(_fileStream);
        _fileStream.Close();
        // Uses the same format as the pck checker: 16 MD5 bytes become 32 lowercase hex
        // characters.
        return BitConverter.ToString(byteChecksum).Replace("-", string.Empty).ToLower();
    }

    bool SaveFlagToFile(string filePath)
    {
        return _downIdxInfo.Save(filePath);
    }
}
