/*
 * Registers with the prefab manager on Awake, in edit mode too. When asked, replaces its current
 * visual with a new instance of a random prefab from the named set, placed at this object and
 * parented to it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomPrefab : MonoBehaviour {

	public string prefabSet = "Unknown";
	public GameObject currentVisual;

	void Awake() {
		RandomPrefabManager.children.Add(this);
	}

	public void RandomizePrefab() {
		GameObject go = Singleton<RandomPrefabManager>.Instance.GetRandomPrefab(prefabSet);
		if(go != null) {
			// DestroyImmediate also works in edit mode, where the deferred Destroy is not allowed.
			DestroyImmediate(this.currentVisual);
			this.currentVisual = Instantiate(go, this.transform.position, this.transform.rotation);
			this.currentVisual.transform.parent = this.gameObject.transform;
		} else {
			Debug.Log("PrefabSet not set");
		}
	}
}
