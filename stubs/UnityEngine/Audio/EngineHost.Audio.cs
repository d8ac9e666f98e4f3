// Host-side part of the audio stand-in (not Unity API): placeholder clips and a report of each sound started.
using System;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Raised on every AudioSource.Play and PlayOneShot with the source and the clip started.</summary>
		public static event Action<AudioSource, AudioClip> SoundStarted;

		/// <summary>A placeholder audio clip of that length in seconds.</summary>
		public static AudioClip Clip(string name, float length)
		{
			return new AudioClip(name, length);
		}

		internal static void RaiseSoundStarted(AudioSource source, AudioClip clip)
		{
			SoundStarted?.Invoke(source, clip);
		}
	}
}
