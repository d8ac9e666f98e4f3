/*
 * Adds itself to the color manager's static list on Awake, in edit mode too. When asked, sets its
 * renderer's material color from the named color set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomColor : MonoBehaviour {

	public string colorbSet = "Unknown";

	void Awake() {
		RandomColorManager.children.Add(this);
	}

	public void RandomizeColor() {
		Color color = Singleton<RandomColorManager>.Instance.GetRandomColor(colorbSet);
		GetComponent<Renderer>().material.color = color;
	}
}
