/*
 * On start, moves the car dummy along the path over the given time, turning it to face the
 * direction of travel.
 */
using UnityEngine;

public class ZiggyLogic : MonoBehaviour {
	public GameObject carDummy;
	public Transform car;
	public float time;
	public LeanTweenPath pathToFollow;
	// Use this for initialization
	void Start () {
		var par = new LeanTweenParams();
		par.orientToPath = true;
		LeanTween.move(carDummy, pathToFollow.vec3, time, par.ToHash());
	}
}
