using UnityEngine;
using UnityEngine.UI;

public class PathSelectTestMenu : MonoBehaviour {

	public delegate void PathSelectTestMenuHandler(MapPath path);
	public event PathSelectTestMenuHandler OnPathChosen;

	private bool testMode = false;
	private MapPath[] pathes;

	public void Initialize(MapPath[] pathes) {
		testMode = true;
		// Keeps the caller's array itself, so later changes to it show here.
		this.pathes = pathes;
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
