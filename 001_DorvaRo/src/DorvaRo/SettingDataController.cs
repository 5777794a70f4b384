/*
 * Converts between the 0–100 brightness used by the UI and the 0–255 value used by the public
 * service. It keeps a play brightness and a skin index in PlayerPrefs. InitEnvironment resets
 * brightness, volume and skin.
 */
using System;
using Horizon;
using DorvaRo;
using UnityEngine;


namespace DorvaRo
{
public class SettingDataController : BaseDataController
{
	const string brightness = "brightness";
	const string skin = "skin";

	public int GetBrightness()
	{
		DebugHelper.Log("light = " + Services.PublicService.GetBrightnessUser());
		// Example: a service value of 128 gives 128 * 100 / 255 = 50.2, which rounds to 50.
		return Convert.ToInt32(Services.PublicService.GetBrightnessUser() * 100 / 255f);
	}

	public void SetBrightness(int value)
	{
		// Example: 30 gives 30 * 255 / 100 = 76.5. Convert rounds half to even, so 76 is sent.
		Services.PublicService.SetBrightnessUser(Convert.ToInt32(value * 255 / 100f));
	}
	public int GetPlayBrightness()
	{
		if (PlayerPrefs.HasKey(brightness))
		{
			return PlayerPrefs.GetInt(brightness);
		}
		// With nothing saved, falls back to the current system value on the same 0–100 scale.
		return Convert.ToInt32(Services.PublicService.GetBrightnessUser() * 100 / 255f);
	}
	public void SetPlayBrightness(int value)
	{
		PlayerPrefs.SetInt(brightness, value);
		// Saves the value for later reads and also applies it to the system right away.
		SetBrightness(value);
	}
	public int GetSkin()
	{
		if (PlayerPrefs.HasKey(skin))
		{
			return PlayerPrefs.GetInt(skin);
		}
		return 0;
	}
	public void SetSkin(int value)
	{
		// The skin is applied before the index is stored.
		App.SkinMgr.ChangeSkin(Convert.ToInt32(value), true);
		PlayerPrefs.SetInt(skin, value);
	}

	private int currentBrightness;
	public int CurrentBrightness {
		get {
			return currentBrightness;
		}
		set {
			currentBrightness = value;
		}
	}

	private string url;
	public string Url {
		get {
			return url;
		}
		set {
			url = value;
		}
	}

	private int type;
	public int Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}

	public void InitEnvironment()
	{
		// Always starts at 30, regardless of any saved play brightness.
		SetBrightness(30);
		// Writes the current volume back unchanged.
		Services.PublicService.SetVolumeCurrent (Services.PublicService.GetVolumeCurrent ());
		SetSkin(GetSkin());
	}
}
}
