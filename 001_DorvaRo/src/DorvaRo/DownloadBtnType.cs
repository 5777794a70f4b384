namespace DorvaRo
{
	/// <summary>
	/// State shown by a BFDownloadButton.
	/// </summary>
	public enum DownloadBtnType
	{
		normal = 0,
		downloading = 1,
		open = 2,
		disable = 3,
	}
}
