/*
 * Moves this object along a tween path for ten seconds after a one-second delay, turning it to
 * face along the path.
 */
using UnityEngine;

public class TestLeanTween : MonoBehaviour {
	
	public LeanTweenPath ltPath;
	
	void Start () {
		var par = new LeanTweenParams();
		par.orientToPath = true;
		par.delay = 1f;
		par.easeType = LeanTweenType.easeInQuad;
		LeanTween.move(gameObject, ltPath.vec3, 10f, par.ToHash());
	}
}
