/*
 * Holds a color list, registers itself with RandomColorManager on Awake, and returns a uniformly
 * random entry.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ColorSet : MonoBehaviour {
	
	public List<Color> set;
	public string setName = "none";

	void Awake ()
	{
		RandomColorManager.Instance.Subscribe(this);
	}
	
	public Color GetRandomColor ()
	{
		return set[UnityEngine.Random.Range(0, set.Count)];
	}
}
