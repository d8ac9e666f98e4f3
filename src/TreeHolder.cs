using UnityEngine;

/// <summary>
/// All of its behaviour comes from ElementHolder. The empty Start and Update add nothing.
/// </summary>
public class TreeHolder : ElementHolder {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
