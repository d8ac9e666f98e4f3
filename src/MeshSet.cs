/*
 * Named list of meshes that registers itself with RandomMeshManager on Awake, in the editor too,
 * and hands out a random entry.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MeshSet : MonoBehaviour {

	public List<Mesh> set;
	public string setName = "none";

	void Awake() {
			Singleton<RandomMeshManager>.Instance.Subscribe(this);
	}

	public Mesh GetRandomMesh() {
		return set[Random.Range(0, set.Count)];
	}
}
