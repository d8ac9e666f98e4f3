using UnityEngine;

/// <summary>
/// Marker component; ElementsSetter puts an element under each object that carries it.
/// </summary>
public class ElementHolder : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
