using UnityEngine;

/// <summary>
/// Marks house elements for ElementHolder; the empty methods add no behaviour.
/// </summary>
public class HouseHolder : ElementHolder {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
