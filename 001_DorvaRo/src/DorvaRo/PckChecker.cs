/*
 * Tracks which .pck resource archives are current and merges their unpacked contents into the
 * resource cache. InitPckConfigData loads an index from pck.txt in CacheResFolder into
 * _pckIdxInfo. IsLocalPckNeedUpdate queries that index, PckFileReset or UpdatePckFlagFile change
 * it, and the save methods write it back. The checksum recorded for each archive is compared with
 * the APK version code on Android and with "-1" elsewhere. After an unpack, PckMergeProcess merges
 * manifests, moves the remaining files into the cache, records the archive and asks the resource
 * manager to reload its index.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using Horizon.Resource;
using static Services;

namespace DorvaRo
{
    public class PckChecker
    {
        /// <summary>
        /// Name of the flag file under CacheResFolder that holds the archive index.
        /// </summary>
        public const string PCK_FLAG_FILE = "pck.txt";
        public const string BASE_ONE = "base1.pck";
        public const string BASE_TWO = "base2.pck";
        /// <summary>
        /// Stands in for the version on every platform but Android, both when recording and when
        /// checking. So on those platforms a recorded "-1" reads as up to date.
        /// </summary>
        public const string PCK_NULLVersion = "-1";
        /// <summary>
        /// Holds the archive index in memory. It is empty until InitPckConfigData loads the flag
        /// file, and changes stay in memory until a save method writes them.
        /// </summary>
        private ResIdxFile _pckIdxInfo = new ResIdxFile();

        public string AssetsResFolder { get; set; }

        public string LocalResFolder { get; set; }

        public string CacheResFolder { get; set; }

        int progress = 0;

        /// <summary>
        /// 压缩包是否需要更新
        /// </summary>
        public bool IsLocalPckNeedUpdate(string name)
        {
            // An archive with no line in the index counts as needing an update, for example when
            // no flag file was loaded.
            if (!_pckIdxInfo.Contains(name))
            {
                return true;
            }
            ResIdxLine line = _pckIdxInfo.GetResIdxLine(name);
            if (line == null)
            {
                return true;
            }
            // The checksum field is compared with a version code, not a file hash. Off Android
            // both sides are "-1". On Android, a recorded "11" against an APK version code of 12
            // returns true.
            string versionCode = PCK_NULLVersion;
            if (Application.platform == RuntimePlatform.Android)
            {
                versionCode = PublicService.GetAPKVersionCode().ToString();
                DebugHelper.Log("Services.PublicService.GetVersionCode : " + versionCode);
            }
            if (!line.checksum.Equals(versionCode))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes the file with MD5 and renders the 16 bytes as 32 lowercase hex characters.
        /// BitConverter gives "AB-01-...", the dashes are dropped, and "ab01..." is returned.
        /// </summary>
        public string GetFileChecksum(string filePath)
        {
            MD5 md5 = MD5.Create();
            FileStream _fileStream = File.OpenRead(filePath);
            if (_fileStream == null)
                return null;
            byte[] byteChecksum = md5.ComputeHash(_fileStream);
            _fileStream.Close();
            return BitConverter.ToString(byteChecksum).Replace("-", string.Empty).ToLower();
        }

        /// <summary>
        /// Unpacks base1.pck from CacheResFolder. When that archive is absent, the callback runs at
        /// once, so the caller's continuation runs either way.
        /// </summary>
        public void UnCompressBaseOne(string uncompressPath, Action callback)
        {
            string filePath = CacheResFolder + "/" + BASE_ONE;
            Horizon.Debug.LogError("base1Path : " + filePath);
            if(File.Exists(filePath))
            {
                UnCompressPck(filePath, uncompressPath, callback);
            }
            else
            {
                Horizon.Debug.LogError("base1Path not exist !");
                callback();
            }

        }

        void UnCompressPck(string filePath, string uncompressPath, Action callback)
        {
            // Hands the unzip to the shared multi-threaded decompressor by the base1 archive name,
            // on thread type ONE. The callback, if given, runs when the decompressor reports
            // completion.
            App.MultiThreadDecompress.ExecuteUnZip(PckChecker.BASE_ONE, (o) =>
            {
                if (callback != null)
                {
                    callback();
                    Horizon.HDebug.LogError("callback : " + callback);
                }
            }, null, ZipThreadType.ONE);
        }

        public void UnCompressBaseTwoAsync(string uncompressPath, ICSharpCode.SharpZipLib.UnZipCompletedHandler handler)
        {
            // Base two is read from AssetsResFolder, whereas base one comes from CacheResFolder.
            // The unzip runs asynchronously and reports to handler.
            UnCompressAsync(AssetsResFolder + "/" + BASE_TWO, uncompressPath, handler);
        }

        public void UnCompressAsync(string filePath, string uncompressPath, ICSharpCode.SharpZipLib.UnZipCompletedHandler handler)
        {
            ICSharpCode.SharpZipLib.SharpZipToolkit.UnZipToFolderAsync(filePath, uncompressPath, handler);
        }

        /// <summary>
        /// 生成更新后的本地PCK包资源信息对象。
        /// </summary>
        public void PckFileReset(string filePath)
        {
            // Unlike UpdatePckFlagFile, this stores the file's MD5 hash as the checksum, and only
            // in memory. Nothing reaches disk until a save method runs.
            var line = new ResIdxLine();
            line.name = Path.GetFileName(filePath);
            line.checksum = GetFileChecksum(filePath);
            // Any name ending in .pck is marked compressed: base1.pck gives true, pck.txt gives
            // false.
            if (line.name.EndsWith(".pck"))
                line.compressed = true;
            else
                line.compressed = false;
            // The key is the bare file name, so the directory part of filePath plays no role.
            _pckIdxInfo.SetLine(line.name, line);
        }

        /// <summary>
        /// 将pck的校验值写回到文件中保存。
        /// </summary>
        public void PckFileCheckShutdown()
        {
			// Writes the whole in-memory index to CacheResFolder/pck.txt. A failed save is only
			// logged.
			string filePath = CacheResFolder + "/" + PCK_FLAG_FILE;
            if (!SavePckFlag(filePath))
            {
                Horizon.Debug.Log("ERROR:PckChecker.PckFileCheckShutdown, filePath = " + filePath);
                return;
            }
        }

        /// <summary>
        /// 解压之后更新标记文件
        /// </summary>
        public bool SavePckFlag(string filePath)
        {
            return _pckIdxInfo.Save(filePath);
        }

        /// <summary>
        /// 用于begin overseal 成功之后更新标记文件
        /// </summary>
        public void SavePckFile()
        {
			// Has the same target and effect as PckFileCheckShutdown.
			string filePath = CacheResFolder + "/" + PCK_FLAG_FILE;
            if (!SavePckFlag(filePath))
            {
                Horizon.Debug.Log("ERROR:PckChecker.PckFileCheckShutdown, filePath = " + filePath);
                return;
            }
        }

        public void UpdatePckFlagFile(string filePath)
        {
            var line = new ResIdxLine();
            line.name = Path.GetFileName(filePath);
            // Records the archive as current for this app version: the APK version code on
            // Android, "-1" elsewhere. This is the value IsLocalPckNeedUpdate compares against.
            string versionCode = PCK_NULLVersion;
            if (Application.platform == RuntimePlatform.Android)
            {
                versionCode = PublicService.GetAPKVersionCode().ToString();
                DebugHelper.Log("Services.PublicService.GetVersionCode : " + versionCode);
            }
            line.checksum = versionCode;
            if (line.name.EndsWith(".pck"))
                line.compressed = true;
            else
                line.compressed = false;
            _pckIdxInfo.SetLine(line.name, line);
            // Saves at once, so the record persists even if no later save runs.
            SavePckFlagFile();
        }

        public void SavePckFlagFile()
        {
            // Writes the same flag file as the two methods above, again saving the whole index.
            string filePath = CacheResFolder + "/" + PCK_FLAG_FILE;
            if (!_pckIdxInfo.Save(filePath))
            {
                Horizon.Debug.Log("ERROR:PckChecker.PckFileCheckShutdown, filePath = " + filePath);
                return;
            }
        }
        
        public void InitPckConfigData()
        {
            string filePath = CacheResFolder + "/" + PCK_FLAG_FILE;
            // With no flag file the index stays empty, so every archive reads as needing an
            // update.
            if (!File.Exists(filePath))
            {
                return;
            }
            if (!_pckIdxInfo.Load(filePath))
            {
                // A failed load is logged, and initialisation simply ends.
                Horizon.Debug.Log("ERROR:PckChecker.PckFileCheck, filePath = " + filePath);
                return;
            }
        }

        // 用于合并index文件、合并assetmap文件、解压pck包之后将res文件拷贝到 LocalCached目录下，目前用于游戏测试加载更新使用
        public void PckResMerge(string filename, string uncompressPath)
        {
            // Each manifest (config index, asset map, bundle map, bundle met, anim, atlas) is
            // merged from the unpacked folder into its cached copy. The unpacked copy is deleted
            // only on success, so the move loop below does not overwrite the merged result.
            string oldConfigIndexPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.CONFIG_INDEX_FILE;
            string newConfigIndexPath = uncompressPath + "/" + SysDef.CONFIG_INDEX_FILE;
            if (File.Exists(newConfigIndexPath))
            {
                if (!App.ResUpdateMgr.MergeConfigIndexFile(oldConfigIndexPath, newConfigIndexPath))
                {
                    // On a failed merge the unpacked file stays in place, so the loop below
                    // replaces the cached copy with it.
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge config index file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldConfigIndexPath);
                    Horizon.Debug.Log("ERROR:new file = " + newConfigIndexPath);
                }
                else
                    File.Delete(newConfigIndexPath);
            }
            else
            {
                // A missing new manifest is only logged, and the cached copy is left as it is.
                Debug.LogError("Not exist file path  newConfigIndexPath : " + newConfigIndexPath);
            }
            string oldAssetMapPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.ASSET_MAP_FILE;
            string newAssetMapPath = uncompressPath + "/" + SysDef.ASSET_MAP_FILE;
            if (File.Exists(newAssetMapPath))
            {
                if (!App.ResUpdateMgr.MergeAssetMapFile(oldAssetMapPath, newAssetMapPath))
                {
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge asset map file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldAssetMapPath);
                    Horizon.Debug.Log("ERROR:new file = " + newAssetMapPath);
                }
                else
                    File.Delete(newAssetMapPath);
            }
            else
            {
                Debug.LogError("Not exist file path  newAssetMapPath : " + newAssetMapPath);
            }

            string oldBundleMapPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_MAP_FILE;
            string newBundleMapPath = uncompressPath + "/" + SysDef.BUNDLE_MAP_FILE;
            if (File.Exists(newBundleMapPath))
            {
                if (!App.ResUpdateMgr.MergeBundleMapFile(oldBundleMapPath, newBundleMapPath))
                {
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle map file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldBundleMapPath);
                    Horizon.Debug.Log("ERROR:new file = " + newBundleMapPath);
                }
                else
                    File.Delete(newBundleMapPath);
            }
            else
            {
                Debug.LogError("Not exist file path  newBundleMapPath : " + newBundleMapPath);
            }

            string oldBundleMetPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_MET_FILE;
            string newBundleMetPath = uncompressPath + "/" + SysDef.BUNDLE_MET_FILE;
            if (File.Exists(newBundleMetPath))
            {
                if (!App.ResUpdateMgr.MergeBundleMetFile(oldBundleMetPath, newBundleMetPath))
                {
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle met file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldBundleMetPath);
                    Horizon.Debug.Log("ERROR:new file = " + newBundleMetPath);
                }
                else
                    File.Delete(newBundleMetPath);
            }
            else
            {
                Debug.LogError("Not exist file path  newBundleMetPath : " + newBundleMetPath);
            }

            string oldBundleAnimMetPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_ANIM_FILE;
            string newBundleAnimMetPath = uncompressPath + "/" + SysDef.BUNDLE_ANIM_FILE;
            if (File.Exists(newBundleAnimMetPath))
            {
                if (!App.ResUpdateMgr.MergeBundleMetFile(oldBundleAnimMetPath, newBundleAnimMetPath))
                {
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle anim file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldBundleAnimMetPath);
                    Horizon.Debug.Log("ERROR:new file = " + newBundleAnimMetPath);
                }
                else
                    File.Delete(newBundleAnimMetPath);
            }
            else
            {
                Debug.LogError("Not exist file path  newBundleAnimPath : " + newBundleAnimMetPath);
            }

            string oldBundleAtlaseMetPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_ATLASE_FILE;
            string newBundleAtlaseMetPath = uncompressPath + "/" + SysDef.BUNDLE_ATLASE_FILE;
            if (File.Exists(newBundleAtlaseMetPath))
            {
                if (!App.ResUpdateMgr.MergeBundleMetFile(oldBundleAtlaseMetPath, newBundleAtlaseMetPath))
                {
                    Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle met file error!");
                    Horizon.Debug.Log("ERROR:old file = " + oldBundleAtlaseMetPath);
                    Horizon.Debug.Log("ERROR:new file = " + newBundleAtlaseMetPath);
                }
                else
                    File.Delete(newBundleAtlaseMetPath);
            }
            else
            {
                Debug.LogError("Not exist file path  newBundleAtlaseMetPath : " + newBundleAtlaseMetPath);
            }


            // Moves every remaining top-level file of the unpacked folder into the cache folder.
            // Directory.GetFiles does not visit subfolders.
            string[] allFileNames = Directory.GetFiles(uncompressPath);
            foreach (string name in allFileNames)
            {
                string fileName = Path.GetFileName(name);
                string resourceFilePath = uncompressPath + "/" + fileName;
                string localCachedFilePath = App.ResUpdateMgr.CacheFolder + "/" + fileName;
                // File.Move throws when the target exists, so a cached file with the same name is
                // deleted first and thereby replaced.
                if (File.Exists(localCachedFilePath))
                {
                    File.Delete(localCachedFilePath);
                }
                File.Move(resourceFilePath, localCachedFilePath);
            }
        }

        public void PckMergeProcess(string mergePath, string pckFilePath)
        {
            // Order matters. Files are merged and moved first, then the archive is recorded and
            // saved, and only then is the resource index reloaded so it sees the merged files. The
            // work goes through the shared App.PckCheckerMgr instance.
            App.PckCheckerMgr.PckResMerge(string.Empty, mergePath);
            App.PckCheckerMgr.UpdatePckFlagFile(pckFilePath);
            // The reload is skipped while no resource manager exists.
            if(App.ResMgr != null)
            {
                App.ResMgr.ReloadResIdx();
            }
        }
    }
}
