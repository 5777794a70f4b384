using System.Collections.Generic;
using UnityEngine;

namespace PelleLix
{
	/// <summary>
	/// Plays AudioEvents at this object's place through AudioSources added to it. Single replays on
	/// one source, stopping what it played before; Stack plays each event on a free source, so
	/// sounds overlap.
	/// </summary>
	public class AudioEmitter : MonoBehaviour
	{
		public enum PlayMode
		{
			Single = 0,
			Stack = 1,
		}

		public PlayMode m_PlayMode = PlayMode.Single;
		public bool m_PlayAtStart;
		public AudioEvent m_AudioEvent;

		private List<AudioSource> _sources = new List<AudioSource>();

		void Start()
		{
			if(m_PlayAtStart && m_AudioEvent != null)
				Play(m_AudioEvent);
		}

		/// <summary>
		/// An event without a clip is ignored.
		/// </summary>
		public void Play(AudioEvent audioEvent)
		{
			if(audioEvent == null || audioEvent.m_Clip == null)
				return;

			AudioSource source = GetSource();
			source.clip = audioEvent.m_Clip;
			source.volume = audioEvent.m_Volume;
			source.loop = audioEvent.m_Loop;
			source.spatialBlend = 1f;
			source.minDistance = audioEvent.m_MinDistance;
			source.maxDistance = audioEvent.m_MaxDistance;
			source.Play();
		}

		public void Stop()
		{
			for(int i = 0; i < _sources.Count; i++)
				_sources[i].Stop();
		}

		private AudioSource GetSource()
		{
			if(m_PlayMode == PlayMode.Stack)
			{
				for(int i = 0; i < _sources.Count; i++)
				{
					if(!_sources[i].isPlaying)
						return _sources[i];
				}
			}
			else if(_sources.Count > 0)
			{
				_sources[0].Stop();
				return _sources[0];
			}

			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			_sources.Add(source);
			return source;
		}
	}
}
