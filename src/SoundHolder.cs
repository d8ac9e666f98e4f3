/*
 * Holds the clips and play settings for one named sound and owns the AudioSource that plays it.
 * SoundManager fetches that source here, configures it, and then either plays it directly or calls
 * the delayed and fade methods here. Delays and stops are scheduled with Invoke by method name.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(AudioVolumeControl))]
[RequireComponent (typeof(AudioSource))]
public class SoundHolder : MonoBehaviour
{

	public string soundName=string.Empty;
	public List<AudioClip> audioClips;
	[Range(0,1)]
	public float volume=0.7f;        
	public bool isMusic;
	[EasyEditor.BeginHorizontal]
	[EasyEditor.Inspector(group="Sound Basic Parameters")]
	public float fadeInTime;
	[EasyEditor.EndHorizontal]
	public float fadeOutTime;
	public bool looping;
	public float delayAtStart=0.0f;
	public bool modifyPitch=false;

	[SerializeField]
	[EasyEditor.Visibility("modifyPitch", true)]
	[EasyEditor.BeginHorizontal]
	private float minPitch=1.0f;

	[EasyEditor.Visibility("modifyPitch", true)]
	[EasyEditor.EndHorizontal]
	[SerializeField]
	private float maxPitch=1.0f;
	public float maxDistance=500f;
	
	private AudioSource audioSource;

	private AudioVolumeControl audioVolumeControl;

	private void Awake ()
	{
	    audioSource = transform.GetComponent<AudioSource>();
	    audioVolumeControl = transform.GetComponent<AudioVolumeControl>();
	    // isMusic is copied only here, so changing it on the holder later does not reach the
	    // volume control.
	    audioVolumeControl.isMusic = isMusic;
	    audioSource.rolloffMode = AudioRolloffMode.Linear;
	    audioSource.dopplerLevel = 0;
	}
	
	public void  Init ()
	{
	    soundName = transform.name;
	}
	
	public string GetSoundName ()
	{
	    return soundName;
	}
	
	/// <summary>
	/// Picks a random clip and writes it into the shared AudioSource, so every sound of this holder
	/// replaces the previous clip; with keepPlayingClip a playing source is returned as it is.
	/// </summary>
	public AudioSource GetAudioSource (bool keepPlayingClip = false)
	{
	    if (audioClips.Count == 0) {
			Debug.LogError ("Error at playing sound ID " + soundName + ", no possible sounds were found!");
			return null;
	    }
	    if (keepPlayingClip && audioSource.isPlaying)
			return audioSource;
	    AudioClip audioClip = GetRandomAudioClipFromList ();
	    SetAudioSourceProperties (audioClip);
	    return audioSource;
	}
	
	private AudioClip GetRandomAudioClipFromList ()
	{
	    // The int overload excludes the upper bound, so three clips give an index of 0, 1 or 2.
	    int clipId = Random.Range (0, audioClips.Count);
	    return audioClips[clipId];
	}
	
	private void  SetAudioSourceProperties (AudioClip audioClip)
	{
	    audioSource.clip = audioClip;
	    audioSource.volume = volume;
	    audioSource.loop = looping;
	    audioSource.maxDistance = maxDistance;


	}
	
	public float GetPitch(){
		// Equal bounds return that pitch, and a lower min gives a random value between the bounds,
		// such as 1.04 for 0.9 to 1.1. A min above max gives 1.
		if (minPitch == maxPitch)
			return minPitch;
		else if (minPitch < maxPitch)
			return Random.Range (minPitch, maxPitch);
		return 1f;
	}
	
	public void PlaySoundDelayed(){
		// Invoke finds the method by its name string, so renaming PlayDelayedSound or
		// PlayDelayedOneShotSound silently stops delayed playback.
		Invoke("PlayDelayedSound",delayAtStart);
	}

	public void PlayOneShotSoundDelayed(){
		Invoke("PlayDelayedOneShotSound",delayAtStart);
	}
	
	private void PlayDelayedSound(){
		audioVolumeControl.FadeIn(fadeInTime);
		audioSource.Play();
	}

	private void PlayDelayedOneShotSound(){
		audioVolumeControl.FadeIn(fadeInTime);
		audioSource.PlayOneShot(audioSource.clip);
	}

	public void FadeOut(float fadeOutTime, bool stopSound=true)
	{
		// The volume fade is told not to stop the sound, and stopping is scheduled here instead: a
		// fadeOutTime of 2 stops the source 2 seconds later. With stopSound false the source keeps
		// playing after the fade.
		audioVolumeControl.FadeOut(fadeOutTime,false);
		if (stopSound)
			Invoke("StopSound",fadeOutTime);
	}

	private void StopSound(){
		audioSource.Stop();
	}

}
