/*
 * Static registry and entry point for sound playback: containers register their name-to-holder
 * dictionaries under their own ids, and each call looks a SoundHolder up by sound name. Play calls
 * funnel into PlaySound, which fetches the holder's source, resolves -1 arguments to the holder's
 * settings, and then starts it directly or through the holder's delay. Stop calls either fade
 * through the holder or stop at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager
{


	static Dictionary<string,Dictionary<string,SoundHolder>> dictionariesDictionary = new Dictionary<string, Dictionary<string,SoundHolder>>();
	
	public static void RegisterSoundContainer(SoundDictionaryContainer soundDictionaryContainer){
	    // Assigning through the indexer replaces any container already registered under the same
	    // id instead of throwing.
	    dictionariesDictionary [soundDictionaryContainer.GetDictionaryID()] = soundDictionaryContainer.GetSoundDictionary ();
	}
	
	public static void UnregisterSoundContainer(SoundDictionaryContainer soundDictionaryContainer){
		dictionariesDictionary.Remove (soundDictionaryContainer.GetDictionaryID());
	}
	
	
	#region Play Sound Methods

	public static AudioSource PlayWithInspectorVolume(string soundName, string dictionaryId = "", float fadeInTime = -1f, float pitch = -1f){
		// Volume -1 takes the holder's volume, and the start time is 0.
		return Play(soundName,dictionaryId,-1f, fadeInTime, pitch, 0.0f);
	}
	

	public static AudioSource PlayAtTime(string soundName, float startTime, string dictionaryId="", float volume=-1f)
	{
		
	    return Play(soundName,dictionaryId,volume, 0f, 1f, startTime);
	}

	public static AudioSource Play (string soundName, string dictionaryId="", float volume = -1f, float fadeInTime = -1f, float pitch = -1f, float startTime = 0.0f, Transform positionTransform = null)
	{
		return PlaySound (soundName, dictionaryId, volume, fadeInTime, pitch, startTime, positionTransform, false);
	}

	public static AudioSource PlayOneShot(string soundName, string dictionaryId="", float volume = -1f, float fadeInTime = -1f, float pitch = -1f, float startTime = 0.0f, Transform positionTransform = null)
	{
		return PlaySound (soundName, dictionaryId, volume, fadeInTime, pitch, startTime, positionTransform, true);
	}

	private static AudioSource PlaySound (string soundName, string dictionaryId, float volume, float fadeInTime, float pitch, float startTime, Transform positionTransform, bool isOneShot)
	{
		// The lookup does not keep playing clips, so the holder has already picked a new random
		// clip before the busy check in ConfigureAudioSource.
		AudioSource audioSource = GetAudioSource (soundName, dictionaryId);
		if (audioSource!=null) {
			ConfigureAudioSource (ref audioSource, volume, startTime, ref fadeInTime, pitch, positionTransform, isOneShot);
			// A null here means a non-one-shot sound was already playing, so nothing starts and
			// null is returned without a warning.
			if (audioSource!=null){
				ExecutePlay(audioSource, fadeInTime, isOneShot);
			}
		}
		else
			Debug.LogWarning (soundName + " not found");
		return audioSource;
	}


	private static void ConfigureAudioSource(ref AudioSource audioSource, float volume, float startTime, ref float fadeInTime, float pitch, Transform positionTransform, bool isOneShot)
	{
		
		if (positionTransform !=null)
			audioSource.transform.position = positionTransform.position;
		if (!isOneShot && audioSource.isPlaying)
		{
			audioSource=null;
		} else
		{
			AudioVolumeControl audioVolumeControl = audioSource.GetComponent<AudioVolumeControl> ();
			SoundHolder currentSoundHolder = audioSource.GetComponent<SoundHolder> ();
			// Volume -1 takes the holder's volume, and the result is clamped, so 1.5 becomes a
			// maximum of 1.
			float clipCurrentVolume = (volume == -1f)?currentSoundHolder.volume:volume;
			audioVolumeControl.maxVolume= Mathf.Clamp01(clipCurrentVolume);
			audioVolumeControl.SetRelativeVolume(0.1f);
			// fadeInTime is passed by ref so that ExecutePlay receives the resolved value.
			fadeInTime= (fadeInTime==-1f)?currentSoundHolder.fadeInTime:fadeInTime;
			audioSource.pitch= (pitch==-1f)?currentSoundHolder.GetPitch():pitch;
			audioSource.time = startTime;
			audioSource.loop=currentSoundHolder.looping;
		}
	}
	
	private static void ExecutePlay(AudioSource audioSource, float finalFadeInTime,bool isOneShotSound)
	{
		if (audioSource!=null){
			SoundHolder currentSoundHolder= audioSource.GetComponent<SoundHolder>();
			// With a start delay the holder plays using its own fadeInTime, so a fade time passed
			// by the caller is not used on this path.
			if (currentSoundHolder.delayAtStart!=0f)
			{
				if (isOneShotSound)
				{
					currentSoundHolder.PlayOneShotSoundDelayed();
				}
				else
				{
					currentSoundHolder.PlaySoundDelayed();
				}
			}
			else
			{
			AudioVolumeControl audioVolumeControl = audioSource.GetComponent<AudioVolumeControl> ();
			audioVolumeControl.FadeIn (finalFadeInTime);
				if (isOneShotSound)
				{
					audioSource.PlayOneShot(audioSource.clip);
				}
				else
				{
					audioSource.Play();
				}
			}
		}
	}

#endregion

	#region Stop Sound Methods

	public static void Stop (string soundName, string dictionaryId="", float fadeOutTime = -1f)
	{
		if (soundName == null)
				return;
		// The lookup keeps a playing clip, and a source that is not playing comes back as null, so
		// nothing is stopped.
		AudioSource audioSource = GetPlayingAudioSource (soundName, dictionaryId, false);
		StopAudioSource (audioSource, fadeOutTime);
	}

	public static void StopAudioSource (AudioSource audioSource, float fadeOutTime = -1f)
	{
		if (audioSource != null) {
			SoundHolder audioHoler = audioSource.GetComponent<SoundHolder> ();
			float finalStopFadeOut = (fadeOutTime == -1f) ? audioHoler.fadeOutTime : fadeOutTime;
			// -1 takes the holder's fade-out time, and anything up to 0.01 seconds, such as 0.005,
			// stops at once instead of fading.
			if (finalStopFadeOut > 0.01f) {
				audioHoler.FadeOut (finalStopFadeOut);
			} else {
				audioSource.Stop ();
			}
		}
	}

	#endregion

	#region Other API Methods

	/// <summary>
	/// The lookup leaves a playing source's clip and volume as they are.
	/// </summary>
	public static bool IsPlaying(string soundName, string dictionaryName=""){
		AudioSource audioSource = GetPlayingAudioSource (soundName, dictionaryName);
		return audioSource != null;
	}

	

	#endregion

	#region Private Aux Methods

	private static AudioSource GetAudioSource(string soundName, string dictionaryName, bool keepPlayingClip = false){
		if (soundName == null)
			return null;
		// A registered id limits the search to that container, with no fallback if the sound is
		// missing there. An id with no registered container searches every container, and the
		// first match wins.
		if (dictionariesDictionary.ContainsKey(dictionaryName)){
			if (dictionariesDictionary[dictionaryName].ContainsKey(soundName))
				return dictionariesDictionary [dictionaryName][soundName].GetAudioSource (keepPlayingClip);
		}
		else
		{		
			foreach(KeyValuePair<string,Dictionary<string,SoundHolder>> entry in dictionariesDictionary){
				if (entry.Value.ContainsKey(soundName)){
					return entry.Value[soundName].GetAudioSource(keepPlayingClip);
				}
			}
		}
		return null;
	}

	private static AudioSource GetPlayingAudioSource(string soundName,string dictionaryId,bool includeFading=true){
		AudioSource audioSource= GetAudioSource(soundName,dictionaryId,true);
		if (audioSource!=null){
			if (!audioSource.isPlaying)
				audioSource=null;
		}
		else
			Debug.LogWarning(soundName + " was not found");

		return audioSource;
	}

	#endregion
	
	#region Other Methods
	/// <summary>
	/// Sets the max volume and the level to it at once.
	/// </summary>
	public static void ChangeSoundVolume(string soundName, float volume, string dictionaryId="")
	{
		// keepPlayingClip leaves a playing clip alone, but a silent source is still given a new
		// random clip.
		AudioSource audioSource = GetAudioSource(soundName,dictionaryId,true);
		if (audioSource!=null)
		{
			AudioVolumeControl audioVolumeControl= audioSource.GetComponent<AudioVolumeControl>();
			audioVolumeControl.maxVolume=Mathf.Clamp01(volume);
			audioVolumeControl.SetRelativeVolume(1f);

		}
	}
	#endregion
}
