using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads Sound containers into scene. 
/// </summary>
public class SoundContainerLoader : MonoBehaviour {
	

	[SerializeField]
	private Transform parentTarget;
	public List<GameObject> dictionariesToLoad;

	// Use this for initialization
	void Awake () {
		// Awake runs before every Start, so the copies already exist when Start methods run.
		foreach(GameObject dictionaryPrefab in dictionariesToLoad){
			GameObject dict = Instantiate(dictionaryPrefab);
			// Without a parent target, copies go under this object, each at the parent's origin.
			if(parentTarget == null){
				parentTarget = transform;
			}
			dict.transform.parent = parentTarget.transform;
			dict.transform.localPosition = Vector3.zero;
		}
	}
}
