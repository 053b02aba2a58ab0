// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): plain holders. Play only records that the
// source plays; a source that doesn't loop stops at the end of the frame in which its clip's length has passed.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
	}

	public sealed class AudioSource : Behaviour
	{
		private static readonly List<AudioSource> s_Playing = new List<AudioSource>();
		private bool m_Playing;
		private float m_StartTime;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public int priority = 128;
		public float minDistance = 1f;

		public bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time - time;
			if (!s_Playing.Contains(this)) s_Playing.Add(this);
		}

		public void Stop()
		{
			m_Playing = false;
			time = 0f;
			s_Playing.Remove(this);
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		internal static void EndFrame()
		{
			foreach (AudioSource s in s_Playing.ToArray())
			{
				if (s.m_Destroyed) s_Playing.Remove(s);
				else if (!s.loop && Time.time - s.m_StartTime >= (s.clip != null ? s.clip.length : 0f)) s.Stop();
			}
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}
}
