using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps named mesh sets and a static list of RandomMesh objects. Setting activate re-meshes every
/// live child on the next Update, then clears the flag. A name lookup uses the first matching set
/// and returns null when none matches.
/// </summary>
public class RandomMeshManager : Singleton<RandomMeshManager>{
	public bool activate = false;
	public static List<RandomMesh> children = new List<RandomMesh>();
	public List<MeshSet> sets = new List<MeshSet>();

	public void Subscribe(MeshSet set) {
		if(!sets.Contains(set)) {
			sets.Add(set);
		}
		for(int i = 0; i < sets.Count; i++) {
			if(sets[i] == null) {
				sets.RemoveAt(i);
				i--;
			}
		}
	}

	public Mesh GetRandomMesh(string setName) {
		for(int i = 0; i < sets.Count; i++) {
			if(sets[i] == null) {
				sets.RemoveAt(i);
				i--;
			}
		}
		for(int i = 0; i < this.sets.Count; i++) {
			if(this.sets[i].setName == setName) {
				return sets[i].GetRandomMesh();
			}
		}
		return null;
	}
	
	// Update is called once per frame
	void Update () {
		if(activate) {
			activate = false;
			// Destroyed children are removed during the pass; i-- stops the following entry from
			// being skipped.
			for(int i = 0; i < children.Count; i++) {
				if(children[i] != null) {
					children[i].RandomizeMesh();
				} else {
					children.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
