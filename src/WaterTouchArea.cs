/*
 * Maps a touch into coordinates relative to a rectangle of the viewport, either the full window or
 * the small window.
 */
using UnityEngine;
using DPCommon;

public class WaterTouchArea : MonoBehaviour 
{
	[SerializeField]
	private Rect fullWindow;

#pragma warning disable 0414
	[SerializeField]
	private Rect smallWindow;
#pragma warning restore 0414

	Rect window;
	Vector3 viewPosition;

	string buttonName;
	/// <summary>
	/// This flag tracks which rectangle is active; SwitchTouchArea flips it together with window
	/// and buttonName.
	/// </summary>
	bool fullScreen = true;

	// Use this for initialization
	void Start () 
	{
		window = fullWindow;
		buttonName = "full screen";
	}

	void SwitchTouchArea()
	{
		if(fullScreen)
		{
			window = smallWindow;
			fullScreen = false;
			buttonName = "small window";
		}
		else
		{
			window = fullWindow;
			fullScreen = true;
			buttonName = "full screen";
		}
	}
	
	public Vector3 GetTouchPosition(int fingerId)
	{
		// The main camera converts screen pixels into 0 to 1 viewport units before clamping.
		viewPosition = Camera.main.ScreenToViewportPoint(DPInput.GetTouch(fingerId).touchPosition);
		return ProjectToTouchPosition(viewPosition);
	}

	Vector3 ProjectToTouchPosition(Vector3 viewPosition)
	{
		viewPosition.x = Mathf.Clamp(viewPosition.x, window.xMin, window.xMax);
		viewPosition.y = Mathf.Clamp(viewPosition.y, window.yMin, window.yMax);

		// The clamped point becomes -0.5 to 0.5 with y flipped. For example, window (0.25, 0.25,
		// 0.5, 0.5) and point (0.5, 0.75) give (0, -0.5), the top edge.
		viewPosition.x = (viewPosition.x - window.xMin) / window.width - 0.5f;
		viewPosition.y = (window.yMax - viewPosition.y) / window.height - 0.5f;

		return viewPosition;
	}
}
