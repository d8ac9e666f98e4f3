/*
 * Gives the object a box collider sized to its renderer bounds if it has none. It then subscribes
 * to the Siren's color broadcast and tints its material only while enabled, which the Siren's
 * trigger controls.
 */
using UnityEngine;

public class SirenReceiver : MonoBehaviour {
	void Start () {
		if (GetComponent<BoxCollider>() == null) {
			var collider = gameObject.AddComponent<BoxCollider>();
			collider.size = renderer.bounds.size;
		}
		Siren.Instance.OnSirentEventHandler += OnSirenHandler;
		enabled = false;
	}
	
	void OnSirenHandler(Color currentColor) {
		if (this.enabled)
		   renderer.material.SetColor("_AddColor", currentColor);
	}

	void OnDestroy() {
		Siren.Instance.OnSirentEventHandler -= OnSirenHandler;
	}
}
