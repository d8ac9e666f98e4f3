/*
 * Plays the intro house animation and uses Invoke with inspector times to schedule the animal
 * run-in, the end callback and the landing sound. It calls back into the scene through two stored
 * delegates. It also receives animation event names and maps three door-bang events to sounds.
 */
using UnityEngine;

public class IntroAnimationHelper : MonoBehaviour, AnimatorEventReceiver {
	
	[SerializeField] private Animation[] animations;
	[SerializeField] private Animation houseAinmation;
	[SerializeField] private Animator[] animators;
	[SerializeField] private float animalJumpInTime;
	[SerializeField] private float endTime;
	[SerializeField] private GameObject animalParent;
	
	/// <summary>
	/// Empty defaults let the Invoked methods call these without null checks.
	/// </summary>
	private System.Action AnimationDelegate = () => {};
	private System.Action AnimalJumpInDelegate = () => {};
	
	public void StartAnimation(System.Action completeDelegate, System.Action jumpInDelegate) {
		AnimationDelegate = completeDelegate;
		AnimalJumpInDelegate = jumpInDelegate;
		houseAinmation.Play();
		
		SoundManager.Play("DPFF_SFX_IntroTruck", "Sounds_Start");
		SoundManager.Play("DPFF_AMB_IntroFireLoop", "Sounds_Start");
		
		Invoke("AnimalJumpIn", animalJumpInTime);
		Invoke("OnAnimationFinish", endTime);
		// The landing sound fires 1.2 seconds after the jump-in; a jump-in at 2 seconds gives 3.2
		// seconds.
		Invoke("PlayTouchGroundSound", animalJumpInTime + 1.2f);
	}
	
	private void PlayTouchGroundSound() {
		SoundManager.Play("DPFF_SFX_IntroFiremenLand", "Sounds_Start");
	}
	
	private void AnimalJumpIn() {
		AnimalJumpInDelegate();
		foreach (Animation animation in animations)
		{
			animation.Play();
		}
		foreach (Animator animator in animators)
		{
			animator.Play("RunIn");
		}
		LeanTweenParams tween = new LeanTweenParams();
		tween.delay = 1f;
		// After a one-second delay, the animal group slides 2 units along negative z in 0.3
		// seconds.
		LeanTween.move(animalParent, animalParent.transform.position + new Vector3(0f, 0f, -2f), 0.3f, tween.ToHash());
	}
	
	private void OnAnimationFinish() {
		AnimationDelegate();
	}
	
	public void OnAnimationEvent(string eventName) {
		// Event names other than the three listed are ignored.
		switch(eventName) {
		case "OnBangOne":
			SoundManager.Play("DPFF_SFX_IntroDoorBangOne", "Sounds_Start");
			break;
		case "OnBangTwo":
			SoundManager.Play("DPFF_SFX_IntroDoorBangTwo", "Sounds_Start");
			break;
		case "OnBangOpen":
			SoundManager.Play("DPFF_SFX_IntroDoorBangOpen", "Sounds_Start");
			break;
		}
	}

	private void PlayAnimalTouchGroundSound() {
		SoundManager.Play("DPFF_SFX_IntroFiremenLand", "Sounds_Start");
	}
}
