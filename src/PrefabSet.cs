/*
 * Named list of prefabs that registers itself with RandomPrefabManager on Awake, in the editor
 * too, and hands out a random entry.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PrefabSet : MonoBehaviour {

	public List<GameObject> set;
	public string setName = "none";

	void Awake() {
		Singleton<RandomPrefabManager>.Instance.Subscribe(this);
	}

	public GameObject GetRandomPrefab() {
		return set[Random.Range(0, set.Count)];
	}
}
