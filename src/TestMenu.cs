/*
 * In test mode only, it keeps itself across scenes and shows a column of scene buttons once the
 * loader's out animation completes. A click hides the menu, raises OnTestMenuButton and loads that
 * scene.
 */
using UnityEngine;

public class TestMenu : MonoBehaviour {
	[HideInInspector]
	public bool showMenu;
	[SerializeField]
   string[] testScenes;
	float x,y;
	
	public delegate void TestMenuHandler();
	public event TestMenuHandler OnTestMenuButton;
	void Start () {
		if (!GameScene.IsTestMode) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
		x = Screen.width / 10f;
		y = Screen.height / 10f;
		FireFighterLoader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
	}
	void OnLoadAnimationOutComplete ()
	{
		showMenu = true;
	}
	void OnGUI(){
		if (!showMenu)
			return;
		for (int i = 0; i < testScenes.Length; i++) {
			// Units are tenths of the screen, so button i sits near the right edge with its top at
			// 1.2 + 1.2i units, for example 3.6 for the third button.
			if (GUI.Button (new Rect (x * 8.8f, (1.2f + 1.2f * i) * y, x, y), testScenes [i]))
				TryLoadTestScene (testScenes [i]);
		}
	}
	void TryLoadTestScene(string sceneName){
		showMenu = false;
		if (OnTestMenuButton != null)
			OnTestMenuButton ();
		FireFighterLoader.LoadScene(sceneName);
	}
}
