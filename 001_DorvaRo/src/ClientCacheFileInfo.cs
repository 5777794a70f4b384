/// <summary>
/// Holds a file's raw bytes together with the path they belong to.
/// </summary>
public class ClientCacheFileInfo{
	public byte[] bytes;
	public string filePath;
}
