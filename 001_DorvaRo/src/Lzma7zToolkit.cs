/*
 * Unpacks .7z archives with SharpCompress. The singleton instance only holds a flag set by Init;
 * Un7zToFolder is static and does not read it. Un7zToFolder opens the archive, picks all entries
 * or one named entry, checks that each target path stays inside the output folder, writes the
 * entry, and reports each step to the handler as a SevenZipResult.
 */
using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;

namespace ICSharpCode.SharpZipLib
{
/// <summary>
/// Processing follows each entry, OK comes once at the end, and Fail replaces OK when anything
/// throws.
/// </summary>
public enum SevenZipStatus
{
    OK,
    Processing,
    Fail,
}

/// <summary>
/// progress is set for Processing and OK, outPath only for OK, and message only for Fail.
/// </summary>
public class SevenZipResult
{
    public SevenZipStatus zs;
    public string name;
    public float progress;
    public string message;
    public string outPath;
}

/// <summary>
/// filename is the archive's file name without its directory.
/// </summary>
public delegate void Un7zCompletedHandler(string filename, SevenZipResult result);

// the project's wrapper over SharpCompress for .7z packs
public class Lzma7zToolkit
{
    private static readonly Lzma7zToolkit _instance = new Lzma7zToolkit();

    public static Lzma7zToolkit Instance
    {
        get { return _instance; }
    }

    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
    }

    // Extracts every entry of the archive (or only the entry named entryName) into folder.
    // The handler gets Processing after each entry, then OK, or Fail with the error message.
    // Runs on the calling thread.
    public static void Un7zToFolder(string filePath, string folder, string entryName, Un7zCompletedHandler handler)
    {
        string name = Path.GetFileName(filePath);
        try
        {
            // The trailing separator keeps a sibling such as "out2/x" from passing as inside
            // "out".
            string root = Path.GetFullPath(folder) + Path.DirectorySeparatorChar;
            using (SevenZipArchive archive = SevenZipArchive.Open(filePath, null))
            {
                var entries = new System.Collections.Generic.List<SevenZipArchiveEntry>();
                foreach (SevenZipArchiveEntry entry in archive.Entries)
                {
                    // A null or empty entryName selects every entry.
                    if (string.IsNullOrEmpty(entryName) || SameEntry(entry.Key, entryName))
                        entries.Add(entry);
                }
                // A name that matches nothing fails; an archive with no entries and no name
                // reports OK without any Processing.
                if (!string.IsNullOrEmpty(entryName) && entries.Count == 0)
                    throw new FileNotFoundException("entry not found in " + name + ": " + entryName);

                int done = 0;
                foreach (SevenZipArchiveEntry entry in entries)
                {
                    // GetFullPath resolves "..", so a key like "../x" lands outside root and the
                    // check below rejects it.
                    string dst = Path.GetFullPath(Path.Combine(folder, entry.Key.Replace('\\', '/')));
                    if (!dst.StartsWith(root, StringComparison.Ordinal))
                        throw new IOException("entry outside the folder: " + entry.Key);
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(dst);
                    }
                    else
                    {
                        // The parent folder is made here, since its directory entry may come later
                        // or be absent.
                        Directory.CreateDirectory(Path.GetDirectoryName(dst));
                        using (Stream src = entry.OpenEntryStream())
                        using (FileStream fs = File.Create(dst))
                        {
                            // File.Create overwrites a file already at dst.
                            src.CopyTo(fs);
                        }
                    }
                    done++;
                    // With four entries, progress runs 0.25, 0.5, 0.75, 1.
                    if (handler != null)
                        handler(name, new SevenZipResult { zs = SevenZipStatus.Processing, name = name, progress = (float)done / entries.Count });
                }
            }
            if (handler != null)
                handler(name, new SevenZipResult { zs = SevenZipStatus.OK, name = name, progress = 1f, outPath = folder });
        }
        catch (Exception e)
        {
            // Files written before the error stay on disk; an exception thrown by the handler on
            // OK also ends here and yields Fail.
            if (handler != null)
                handler(name, new SevenZipResult { zs = SevenZipStatus.Fail, name = name, message = e.Message });
        }
    }

    /// <summary>
    /// Slash style and leading slashes are ignored, case is not: "\dir\a.txt" matches "dir/a.txt",
    /// "Dir/a.txt" does not.
    /// </summary>
    private static bool SameEntry(string key, string entryName)
    {
        if (key == null)
            return false;
        string a = key.Replace('\\', '/').TrimStart('/');
        string b = entryName.Replace('\\', '/').TrimStart('/');
        return string.Equals(a, b, StringComparison.Ordinal);
    }
}
}
