/*
 * Acts as a touch toggle that sends its current flag to the road events manager before inverting
 * it. The first touch sends false and turns the material green, and red and green alternate after
 * that.
 */
using UnityEngine;

public class SlowingDownController : MonoBehaviour {

	private bool slowingDownEnabled;

	void Start () {
		GetComponent<DPCommon.DPRaycastReceiver>().OnTouch += OnTouchHandler;
		renderer.material.color = Color.red;
	}


	void OnTouchHandler(DPCommon.DPRaycastHit raycast) {
		RoadEventsManager.Instance.SetSlowingDownEnabled(slowingDownEnabled);
		renderer.material.color = slowingDownEnabled? Color.red: Color.green;
		slowingDownEnabled = !slowingDownEnabled;
	}
}
