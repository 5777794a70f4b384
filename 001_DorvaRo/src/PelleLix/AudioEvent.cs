using UnityEngine;

namespace PelleLix
{
	/// <summary>
	/// One playable sound: the clip and how it is heard (3D fall-off between the two distances,
	/// looping). AudioEmitter plays it.
	/// </summary>
	[System.Serializable]
	public class AudioEvent
	{
		public AudioClip m_Clip;
		public float m_Volume = 1f;
		public float m_MinDistance = 1f;
		public float m_MaxDistance = 500f;
		public bool m_Loop;

		public AudioEvent()
		{
		}

		public AudioEvent(AudioClip clip)
		{
			m_Clip = clip;
		}
	}
}
