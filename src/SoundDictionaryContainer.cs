/*
 * Collects the SoundHolder children under this object into a name-keyed dictionary and registers
 * it with SoundManager under the object's name while enabled. Two inspector buttons add or remove
 * holder children by the name typed into newSoundName.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundDictionaryContainer : MonoBehaviour
{

	[HideInInspector]
	private Dictionary<string, SoundHolder> soundsDictionary = new Dictionary<string, SoundHolder>();

	public string newSoundName = string.Empty;
	
	private void Awake ()
	{
		
	    // Awake runs before OnEnable, so the dictionary is already filled when it is registered.
	    // Holders added after Awake are not in it.
	    SoundHolder[] soundHolders = GetComponentsInChildren<SoundHolder> ();
	    foreach (SoundHolder soundHolder in soundHolders) {
			// A later holder whose sound name is already taken is skipped.
			if (!soundsDictionary.ContainsKey(soundHolder.GetSoundName ()))
				soundsDictionary.Add (soundHolder.GetSoundName (), soundHolder);
	    }
	}
	
	 void OnEnable ()
	{
		SoundManager.RegisterSoundContainer(this);
	}
	
	 void OnDisable ()
	{
		// Removal is by name, so this also drops another container that registered later under the
		// same name.
		SoundManager.UnregisterSoundContainer (this);
	}
	
	void OnDestroy ()
	{
		SoundManager.UnregisterSoundContainer (this);
	}

	[EasyEditor.Inspector]
	private void AddSoundHolder(){
		if (newSoundName!=string.Empty){
			if (!FindInChildren(newSoundName)){
			// Creating the object with SoundHolder also adds its required AudioSource and
			// AudioVolumeControl, and Init then copies the object name into soundName.
			GameObject soundHolder = new GameObject (newSoundName, new System.Type[]{typeof(SoundHolder)});
			soundHolder.transform.position= transform.position;
			soundHolder.transform.parent = transform;
			soundHolder.GetComponent<SoundHolder>().Init ();
			}
		}
		
	}
	
	private bool FindInChildren(string name){
		foreach (Transform t in transform){
			if (t.name == name)
				return true;
			}
		return false;
	}
	
	[EasyEditor.Inspector]
	private void RemoveSoundHolder(){
		if (newSoundName!=string.Empty){
			foreach (Transform t in transform){
				if (t.name == newSoundName){
					DestroyImmediate(t.gameObject);
					return ;
				}
			}
			Debug.LogWarning("Could not remove sound ID "+ newSoundName+".");
		}
	}
		
	public Dictionary<string,SoundHolder> GetSoundDictionary(){
		return soundsDictionary;
	}
	
	public string GetDictionaryID(){
		return this.transform.name;
	}
	
}
