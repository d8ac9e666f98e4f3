/*
 * Test harness with three sliders across the bottom of the screen that set how many child fires
 * burn, their shared intensity and the main camera's field of view. Update applies the values
 * every frame.
 */
using UnityEngine;

public class FireTestScene : MonoBehaviour {
	float fireValue;
	float fireCountValue;
	int fireCount;
	float cameraValue;
	Rect rect1, rect2, rect3;
	FFFire[] fireTable;
	
	void Start () {
		rect1 = new Rect (Screen.width*0.2f,Screen.height*0.85f,Screen.width*0.6f,Screen.height*0.05f);
		rect2 = new Rect (Screen.width*0.2f,Screen.height*0.9f,Screen.width*0.6f,Screen.height*0.05f);
		rect3 = new Rect (Screen.width*0.2f,Screen.height*0.95f,Screen.width*0.6f,Screen.height*0.05f);
		fireTable = GetComponentsInChildren<FFFire> ();
		cameraValue = Camera.main.fieldOfView;
	}
	
	void OnGUI () {
		GUILayout.BeginArea(rect1);
		// The slider value is truncated to an int, so 2.7 becomes 2. Its maximum equals the number
		// of fires, which keeps both loops in Update in range.
		fireCount = (int)GUILayout.HorizontalSlider (fireCount,0,fireTable.Length,GUILayout.Width(Screen.width*0.6f));
		GUILayout.EndArea();
		GUILayout.BeginArea(rect2);
		fireValue= GUILayout.HorizontalSlider (fireValue,0f,1f, GUILayout.Width(Screen.width*0.6f));
		GUILayout.EndArea();
		GUILayout.BeginArea(rect3);
		// The range is reversed, so the left end is 60 and dragging right narrows the view to 30.
		cameraValue= GUILayout.HorizontalSlider (cameraValue,60f,30f, GUILayout.Width(Screen.width*0.6f));
		GUILayout.EndArea();
	}
	void Update(){
		for (int i =0; i< fireCount;i++)
			fireTable [i].FireValue = fireValue;
		for (int i =fireCount; i< fireTable.Length;i++)
			fireTable [i].FireValue = 0f;
		Camera.main.fieldOfView = cameraValue;
	}
}
