/*
 * Runs the intro scene. On Start it sets the overlay and the music and sound volumes from the
 * connector's settings, then starts the splash music. When the scene starts, it chains the intro
 * animation, title, start button and water spray through callbacks and timed Invokes, then loads
 * the fire station. Leaving through either the start path or the test menu button clears the intro
 * flag and animates the overlay out.
 */
using UnityEngine;

public class Intro : GameScene {
	
	[SerializeField] private TestMenu testMenu;
	[SerializeField] private IntroWaterGun waterGun;
	
	void Start () {
		Initialize();
	}
	
	private void Initialize() {
		FireFighterConnector fireFighterConnector = new FireFighterConnector();
		CsMainScreenOverlay.Initialize(fireFighterConnector);
		AudioVolumeControl.SetMusicVolume(fireFighterConnector.GetMusicEnabled() ? 1f : 0f);
		AudioVolumeControl.SetSoundVolume(fireFighterConnector.GetSoundEnabled() ? 1f : 0f);
		
		BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.Splash, -1f);
	}
	
	protected override void StartScene () {
		StartIntroScene();
	}
	
	private void StartIntroScene() {
		FireFighterUI.Instance.InIntroScene = true;
		
		// Removes this method from ObbeTorStarter's completion event so it does not run again from
		// there.
		ObbeTorStarter.OnAnimationOutComplete -= StartIntroScene;
		
		testMenu.showMenu = true;
		testMenu.OnTestMenuButton += this.HandleOnTestMenuButton;
		StartAnimation();
	}
	
	private void StartAnimation() {
		this.GetComponentInChildren<IntroAnimationHelper>().StartAnimation(OnComeInAnimationFinish, ShowTitle);
	}
	
	private void OnComeInAnimationFinish() {
		// The logo sound plays half a second before the start button appears.
		Invoke("PlayShowStartButtonSound", 0.5f);
		Invoke("ShowStartButton", 1f);
	}
	
	private void ShowTitle() {
		this.GetComponentInChildren<IntroTitle>().AnimatIn(0.7f);
	}
	
	private void PlayShowStartButtonSound() {
		SoundManager.Play("DPFF_SFX_IntroLogo", "Sounds_Start");
	}
	
	private void ShowStartButton() {
		CsMainScreenOverlay.AnimateInOverlay();
		this.GetComponentInChildren<StartButton>().ShowButton(ShowWater);
	}
	
	private void ShowWater() {
		if (waterGun != null) {
			waterGun.PlayWater();	
		}
		Invoke("StartGame", 1f);
		SoundManager.Play("DPFF_SFX_IntroHoseSpray", "Sounds_Start");
	}
	
	private void StartGame() {
		SoundManager.Stop("DPFF_SFX_IntroHoseSpray", "Sounds_Start");
		SoundManager.Stop("DPFF_AMB_IntroFireLoop", "Sounds_Start");
		LeaveIntroScene();
		FireFighterLoader.LoadScene(SceneType.FireStation);
	}
	
	private void HandleOnTestMenuButton () {
		LeaveIntroScene();	
	}
	
	private void LeaveIntroScene() {
		FireFighterUI.Instance.InIntroScene = false;
		CsMainScreenOverlay.AnimateOutOverlay();
	}
		
}
