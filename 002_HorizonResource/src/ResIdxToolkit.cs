using System;
using System.IO;
using System.Security.Cryptography;

namespace Horizon.Resource
{
/// <summary>
/// Static helpers that merge downloaded index files into their cached copies, move downloaded
/// bundles into the cache and compute file checksums.
/// </summary>
public class ResIdxToolkit
{
    // merge the config_index file with the cache's copy, config_index file in
    // the argument1 will be merged with the file in argument2, the result would
    // be saved in the file of argument1.
    public static bool MergeConfigIndexFile(string filePath1, string filePath2)
    {
        // Both files must already exist. Nothing is created here, so a missing cache copy makes
        // the merge fail.
        if(!File.Exists(filePath1) || !File.Exists(filePath2))
            return false;

        ResIdxFile idxFile1 = new ResIdxFile();
        if(!idxFile1.Load(filePath1))
        {
            Debug.Log("ERROR:MergeConfigIndexFile, load config index file error! file path = " + filePath1);
            return false;
        }

        ResIdxFile idxFile2 = new ResIdxFile();
        if(!idxFile2.Load(filePath2))
        {
            Debug.Log("ERROR:MergeConfigIndexFile, load config index file error! file path = " + filePath2);
            return false;
        }

        // The second file's entries are merged into the first with the flag set to true. Only the
        // first file is rewritten; the second is left on disk for the caller.
        idxFile1.MergeWith(idxFile2, true);

        if(!idxFile1.Save(filePath1))
        {
            Debug.Log("ERROR:OnCompletedDownload, save config index file error! file path = " + filePath1);
            return false;
        }

        return true;
    }

    // merge the asset_map file with the cache's copy, it works as the same as
    // MergeConfigIndexFile() method does.
    public static bool MergeAssetMapFile(string filePath1, string filePath2)
    {
        if(!File.Exists(filePath1) || !File.Exists(filePath2))
            return false;

        // Same steps as MergeConfigIndexFile, using the asset map format.
        ResAssetMapFile mapFile1 = new ResAssetMapFile();
        if(!mapFile1.Load(filePath1))
        {
            Debug.Log("ERROR:MergeAssetMapFile, load asset map file error! file path = " + filePath1);
            return false;
        }

        ResAssetMapFile mapFile2 = new ResAssetMapFile();
        if(!mapFile2.Load(filePath2))
        {
            Debug.Log("ERROR:MergeAssetMapFile, load asset map file error! file path = " + filePath2);
            return false;
        }

        mapFile1.MergeWith(mapFile2, true);

        if(!mapFile1.Save(filePath1))
        {
            Debug.Log("ERROR:MergeAssetMapFile, save asset map file error! file path = " + filePath1);
            return false;
        }

        return true;
    }

    // merge the bundle_map file with the cache's copy, it works as the same as
    // MergeConfigIndexFile() method does.
    public static bool MergeBundleMapFile(string filePath1, string filePath2)
    {
        if(!File.Exists(filePath1) || !File.Exists(filePath2))
            return false;

        // Same steps as MergeConfigIndexFile, using the bundle map format.
        ResBundleMapFile mapFile1 = new ResBundleMapFile();
        if(!mapFile1.Load(filePath1))
        {
            Debug.Log("ERROR:MergeBundleMapFile, load bundle map file error! file path = " + filePath1);
            return false;
        }

        ResBundleMapFile mapFile2 = new ResBundleMapFile();
        if(!mapFile2.Load(filePath2))
        {
            Debug.Log("ERROR:MergeBundleMapFile, load bundle map file error! file path = " + filePath2);
            return false;
        }

        mapFile1.MergeWith(mapFile2, true);

        if(!mapFile1.Save(filePath1))
        {
            Debug.Log("ERROR:MergeBundleMapFile, save bundle map file error! file path = " + filePath1);
            return false;
        }

        return true;
    }

    // merge the bundle_met file with the cache's copy, it works as the same as
    // MergeConfigIndexFile() method does.
    public static bool MergeBundleMetFile(string filePath1, string filePath2)
    {
        if(!File.Exists(filePath1) || !File.Exists(filePath2))
            return false;

        // Same steps as MergeConfigIndexFile, using the bundle met format.
        ResBundleMetFile metFile1 = new ResBundleMetFile();
        if(!metFile1.Load(filePath1))
        {
            Debug.Log("ERROR:MergeBundleMetFile, load bundle met file error! file path = " + filePath1);
            return false;
        }

        ResBundleMetFile metFile2 = new ResBundleMetFile();
        if(!metFile2.Load(filePath2))
        {
            Debug.Log("ERROR:MergeBundleMetFile, load bundle map met error! file path = " + filePath2);
            return false;
        }

        metFile1.MergeWith(metFile2, true);

        if(!metFile1.Save(filePath1))
        {
            Debug.Log("ERROR:MergeBundleMetFile, save bundle met file error! file path = " + filePath1);
            return false;
        }

        return true;
    }

    // merge all updated/modified files
    public static void ResIdxFilesMergeAndUpdate(string cachePath, string uncompressPath, 
        string configIndexFile, string assetMapFile, string bundleMapFile, string bundleMetFile, string bundleAnimFile)
    {
        // merge the new config_index file
        string cacheConfigIndexFile = cachePath + "/" + configIndexFile;
        // Every merge below follows one rule. A downloaded index file is merged only if it is
        // present. It is deleted only after a successful merge, so the copy loop at the end does
        // not write it over the merged cache copy. After a failed merge it stays, and that loop
        // copies it over the cache copy.
        string uncompressConfigIndexFile = uncompressPath + "/" + configIndexFile;
        if(File.Exists(uncompressConfigIndexFile))
        {
            if (!MergeConfigIndexFile(cacheConfigIndexFile, uncompressConfigIndexFile))
            {
                Debug.Log("ERROR:OnCompletedDownload, merge config index file error!");
                Debug.Log("ERROR:old file = " + cacheConfigIndexFile);
                Debug.Log("ERROR:new file = " + uncompressConfigIndexFile);
            }
            else
                File.Delete(uncompressConfigIndexFile);
        }
        // merge the new asset_map file
        string cacheAssetMapFile = cachePath + "/" + assetMapFile;
        string uncompressAssetMapFile = uncompressPath + "/" + assetMapFile;
        if(File.Exists(uncompressAssetMapFile))
        {
            if (!MergeAssetMapFile(cacheAssetMapFile, uncompressAssetMapFile))
            {
                Debug.Log("ERROR:OnCompletedDownload, merge asset map file error!");
                Debug.Log("ERROR:old file = " + cacheAssetMapFile);
                Debug.Log("ERROR:new file = " + uncompressAssetMapFile);
            }
            else
                File.Delete(uncompressAssetMapFile);
        }
        // merge the new bundle_map file
        string cacheBundleMapFile = cachePath + "/" + bundleMapFile;
        string uncompressBundleMapFile = uncompressPath + "/" + bundleMapFile;
        if(File.Exists(uncompressBundleMapFile))
        {
            if (!MergeBundleMapFile(cacheBundleMapFile, uncompressBundleMapFile))
            {
                Debug.Log("ERROR:OnCompletedDownload, merge bundle map file error!");
                Debug.Log("ERROR:old file = " + cacheBundleMapFile);
                Debug.Log("ERROR:new file = " + uncompressBundleMapFile);
            }
            else
                File.Delete(uncompressBundleMapFile);
        }
        // merge the new bundle_met file
        string cacheBundleMetFile = cachePath + "/" + bundleMetFile;
        string uncompressBundleMetFile = uncompressPath + "/" + bundleMetFile;
        if(File.Exists(uncompressBundleMetFile))
        {
            if (!MergeBundleMetFile(cacheBundleMetFile, uncompressBundleMetFile))
            {
                Debug.Log("ERROR:OnCompletedDownload, merge bundle met file error!");
                Debug.Log("ERROR:old file = " + cacheBundleMetFile);
                Debug.Log("ERROR:new file = " + uncompressBundleMetFile);
            }
            else
                File.Delete(uncompressBundleMetFile);
        }
        // merge the new bundle_anim file
        string cacheBundleAnimFile = cachePath + "/" + bundleAnimFile;
        string uncompressBundleAnimFile = uncompressPath + "/" + bundleAnimFile;
        if (File.Exists(uncompressBundleAnimFile))
        {
            // The bundle_anim file goes through the bundle_met merge and format.
            if (!MergeBundleMetFile(cacheBundleAnimFile, uncompressBundleAnimFile))
            {
                Debug.Log("ERROR:OnCompletedDownload, merge bundle anim file error!");
                Debug.Log("ERROR:old file = " + cacheBundleAnimFile);
                Debug.Log("ERROR:new file = " + uncompressBundleAnimFile);
            }
            else
                File.Delete(uncompressBundleAnimFile);
        }

        // then, move all of the rest(downloaded bundles) to the cache path
        string[] files = Directory.GetFiles(uncompressPath);
        // This runs after all merges, so only bundles and unmerged files remain. Only top-level
        // files are moved, never subfolders.
        foreach(string f in files)
        {
            string fileName = Path.GetFileName(f);
            string srcFile = uncompressPath + "/" + fileName;
            string dstFile = cachePath + "/" + fileName;
            // Copy with overwrite followed by delete replaces an existing cache file. A
            // two-argument File.Move would throw when the destination exists.
            File.Copy(srcFile, dstFile, true);
            File.Delete(f);
        }
    }

    // create a blank file, in fact it is a StreamWriter.Close operation
    public static void CreateNewBlankFile(string filePath)
    {
        // An existing file is left untouched, not truncated.
        if(!File.Exists(filePath))
        {
            string path = Path.GetDirectoryName(filePath);
            if(!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            
            // Constructing the StreamWriter creates the file. Closing it at once leaves the file
            // with zero length.
            StreamWriter sw = new StreamWriter(filePath);
            if(sw == null)
            {
                Debug.Log("ERROR:CreateNewBlankFile, file path = " + filePath);
                return;
            }
                
            sw.Flush();
            sw.Close();
        }
    }

    // set or update an index line with the specific file, note that if the corresponding
    // index line does not exist, this method will create a new line and indexing it.
    // this operation means that all of the produced index lines are the core part
    // of the generated index file, not the runtime downloaded sub-files.
    public static void SetConfigIndexLineWithFile(string configFilePath, string containFilePath)
    {
        ResIdxFile configIndexFile = new ResIdxFile();
        // A failed load is only logged. The line is still set and the file saved afterwards.
        if(!configIndexFile.Load(configFilePath))
        {
            Debug.Log("ERROR:SetConfigIndexLineWithFile, load error file path = " + configFilePath);
        }
            
        // create a new index line
        ResIdxLine newIndexLine = new ResIdxLine();
        // The line is keyed by file name without its folder, so two files with the same name in
        // different folders share one index line.
        newIndexLine.name = Path.GetFileName(containFilePath);
        newIndexLine.checksum = ResIdxToolkit.GetFileChecksum(containFilePath);
        // Only the ".pck" extension marks an entry as compressed, and the comparison is
        // case-sensitive.
        if(containFilePath.EndsWith(".pck"))
        {
            newIndexLine.compressed = true;
        }
        else
        {
            newIndexLine.compressed = false;
        }
            
        configIndexFile.SetLine(newIndexLine.name, newIndexLine);
            
        if(!configIndexFile.Save(configFilePath))
        {
            Debug.Log("ERROR:SetConfigIndexLineWithFile, save error file path = " + configFilePath);
        }
    }

    // generate the checksum of a file
    public static string GetFileChecksum(string filePath)
    {
        // The checksum is the MD5 of the whole file as 32 lowercase hex characters. For example,
        // hash bytes 0xAB,0x01 become "AB-01", then "ab01". File.OpenRead throws for a missing
        // file rather than returning null.
        MD5 md5 = MD5.Create();
        FileStream fileStream = File.OpenRead(filePath);
        if(fileStream == null)
            return null;
        
        byte[] hash = md5.ComputeHash(fileStream);    
        fileStream.Close();
        
        return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
    }
}

} // namespace Horizon.Resource
