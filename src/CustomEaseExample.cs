using UnityEngine;

public class CustomEaseExample : MonoBehaviour {

	public AnimationCurve curve;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// Screen point becomes a world point, then z is reset so the move stays in the
			// object's own depth plane.
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = transform.localPosition.z;

			LeanTweenParams ltParams = new LeanTweenParams();
			// The curve replaces a named ease, so its shape alone sets the motion over the
			// one-second tween.
			ltParams.animationCurve = curve;

			LeanTween.move(gameObject, pos, 1f, ltParams.ToHash());
		}
	}
}
