/*
 * Wraps SharpZipLib for zlib compression of byte buffers and for extracting a zip archive into a
 * folder. Extraction runs synchronously and calls the handler once per entry with Processing, then
 * once with Completed. Any failure, including an entry whose path resolves outside the target
 * folder, becomes a single Error callback. The async variant runs the same extraction on a
 * thread-pool thread, so the handler is called on that thread.
 */
using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace ICSharpCode.SharpZipLib
{
public enum ZipStatus
{
    Completed,
    Processing,
    Error,
    /// <summary>
    /// OK and Fail are aliases that share the values of Completed and Error.
    /// </summary>
    OK = Completed,
    Fail = Error,
}

public class SharpZipResult
{
    public ZipStatus zs;
    public string name;
    public float progress;
    public string message;
    public string outPath;
}

public delegate void UnZipCompletedHandler(string filename, SharpZipResult result);

// the project's wrapper over SharpZipLib
public class SharpZipToolkit
{
    // deflate (zlib) a buffer
    public static byte[] CompressBytes(byte[] data)
    {
        using(MemoryStream ms = new MemoryStream())
        {
            // The deflater is disposed before ToArray so the compressed data is finished. ToArray
            // still works on the MemoryStream after it has been closed.
            using(DeflaterOutputStream zs = new DeflaterOutputStream(ms))
            {
                zs.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }
    }

    // inflate (zlib) a buffer made by CompressBytes
    public static byte[] UncompressBytes(byte[] data)
    {
        using(InflaterInputStream zs = new InflaterInputStream(new MemoryStream(data)))
        using(MemoryStream ms = new MemoryStream())
        {
            zs.CopyTo(ms);
            return ms.ToArray();
        }
    }

    // unzip every entry into the folder, reporting Processing per entry, then Completed or Error
    public static void UnZipToFolder(string filePath, string folder, UnZipCompletedHandler handler)
    {
        string name = Path.GetFileName(filePath);
        try
        {
            using(ZipFile zip = new ZipFile(filePath))
            {
                // An archive with no entries never enters the loop, so the division by count below
                // is never reached with zero.
                long count = zip.Count;
                long done = 0;
                // The trailing separator stops a sibling such as "out2" from passing the prefix
                // check for "out".
                string root = Path.GetFullPath(folder) + Path.DirectorySeparatorChar;
                foreach(ZipEntry entry in zip)
                {
                    string dst = Path.GetFullPath(Path.Combine(folder, entry.Name));
                    // Entries using ".." or absolute paths throw here; the throw becomes an Error
                    // callback, and files already extracted stay on disk.
                    if(!dst.StartsWith(root, StringComparison.Ordinal))
                        throw new IOException("entry outside the folder: " + entry.Name);
                    if(entry.IsDirectory)
                    {
                        Directory.CreateDirectory(dst);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(dst));
                        using(Stream src = zip.GetInputStream(entry))
                        using(FileStream fs = File.Create(dst))
                        {
                            src.CopyTo(fs);
                        }
                    }
                    done++;
                    if(handler != null)
                        handler(name, new SharpZipResult { zs = ZipStatus.Processing, name = name, progress = (float)done / count });
                }
            }
            if(handler != null)
                handler(name, new SharpZipResult { zs = ZipStatus.Completed, name = name, progress = 1f, outPath = folder });
        }
        catch(Exception e)
        {
            // After an Error, no Completed callback follows, and message carries the exception's
            // text.
            if(handler != null)
                handler(name, new SharpZipResult { zs = ZipStatus.Error, name = name, message = e.Message });
        }
    }

    public static void UnZipToFolderAsync(string filePath, string folder, UnZipCompletedHandler handler)
    {
        // This returns at once, before any extraction has started.
        ThreadPool.QueueUserWorkItem(state => UnZipToFolder(filePath, folder, handler));
    }
}
} // namespace ICSharpCode.SharpZipLib
