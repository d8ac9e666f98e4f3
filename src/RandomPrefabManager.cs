using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps named prefab sets and a static list of RandomPrefab objects. Setting activate rebuilds
/// every live child's visual on the next Update, then clears the flag. A name lookup uses the first
/// matching set and returns null when none matches.
/// </summary>
public class RandomPrefabManager : Singleton<RandomPrefabManager>{
	public bool activate = false;
	public static List<RandomPrefab> children = new List<RandomPrefab>();
	public List<PrefabSet> sets = new List<PrefabSet>();

	public void Subscribe(PrefabSet set) {
		if(!this.sets.Contains(set)) {
			this.sets.Add(set);
		}
		for(int i = 0; i < this.sets.Count; i++) {
			if(this.sets[i] == null) {
				this.sets.RemoveAt(i);
				i--;
			}
		}
	}

	public GameObject GetRandomPrefab(string setName) {
		for(int i = 0; i < this.sets.Count; i++) {
			// Destroyed sets compare equal to null and are pruned here; i-- keeps the index on the
			// item that shifted into the removed slot.
			if(this.sets[i] == null) {
				this.sets.RemoveAt(i);
				i--;
			}
		}
		for(int i = 0; i < this.sets.Count; i++) {
			if(this.sets[i].setName == setName) {
				return this.sets[i].GetRandomPrefab();
			}
		}
		return null;
	}

	// Update is called once per frame
	void Update () {
		if(activate) {
			activate = false;
			for(int i = 0; i < children.Count; i++) {
				if(children[i] != null) {
					children[i].RandomizePrefab();
				} else {
					children.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
