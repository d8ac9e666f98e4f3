/*
 * Sets a 60 fps target and enables all platform tools half a second after Start. It also draws a
 * top-right button that shows or hides the fire object.
 */
using UnityEngine;

/// <summary>
/// Sample on how to use each object
/// </summary>
public class TestScript : MonoBehaviour {
	
	[SerializeField]
	private GameObject fire;

	[SerializeField]
	private FireTruckPlatform platform;
	
	private float screenWidth;
	private float screenHeight;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		Invoke("EnableTools", 0.5f);
	}
	
	void EnableTools() {
		platform.ToolHelper.EnableAllTools();
    }
	
	void OnGUI() {
		// The button is a tenth of the cached screen size in each dimension, with a 10-pixel
		// margin from the right and top edges.
		var pos = new Rect(screenWidth*0.9f-10, 10, screenWidth*0.1f, screenHeight*0.1f);
		if (GUI.Button(pos, "fire")) {
			fire.SetActive(!fire.activeSelf);
		}
	}	
}
