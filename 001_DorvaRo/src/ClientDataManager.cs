using System.Collections;

/// <summary>
/// The client's data: the login answer and the device's quality profile.
/// </summary>
public class ClientDataManager
{
	public LoginInfo loginInfo;
	public QualitySettingData QualitySettingData = new QualitySettingData();

	public IEnumerator Init()
	{
		QualitySettingData.Init();
		yield return null;
	}
}
