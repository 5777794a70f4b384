using System;
using UnityEngine;
using DorvaRo;
using Horizon.Resource;
using PelleLix;

namespace MJAudio
{
	/// <summary>
	/// Loads sounds out of the resource bundles (App.AudioMgr). The asset named is an AudioClip,
	/// handed back wrapped in a new AudioEvent, so each caller can set its own distances and loop.
	/// </summary>
	public class AudioManager : MagicTtSingleton<AudioManager>
	{
		/// <summary>
		/// isSync: the callback runs at once when the bundle is at hand; otherwise in a later
		/// ResMgr update. Nothing is called back when the sound is missing or is not an AudioClip.
		/// </summary>
		public void LoadAudioFromBundle(string name, bool isSync, Action<AudioEvent> callback)
		{
			if(App.ResMgr == null || string.IsNullOrEmpty(name))
			{
				Debug.LogWarning("AudioManager: cannot load audio " + name);
				return;
			}
			AssetLoadListener listener = new AssetLoadListener(new AudioLoadRequest(callback), "OnLoaded");
			if(isSync)
				App.ResMgr.SyncGetAsset(name, listener);
			else
				App.ResMgr.GetAssetAsync(name, listener);
		}

		/// <summary>
		/// One pending load: the listener calls OnLoaded on it by name.
		/// </summary>
		private class AudioLoadRequest
		{
			private Action<AudioEvent> _callback;

			public AudioLoadRequest(Action<AudioEvent> callback)
			{
				_callback = callback;
			}

			private void OnLoaded(string name, AssetRef asset, int error)
			{
				AudioClip clip = (error == ResLoadStatus.ST_OK && asset != null) ? asset.Asset as AudioClip : null;
				if(clip == null)
				{
					Debug.LogWarning("AudioManager: audio " + name + " not loaded, error " + error);
					return;
				}
				if(_callback != null)
					_callback(new AudioEvent(clip));
			}
		}
	}
}
