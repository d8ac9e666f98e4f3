/*
 * Drives a firefighter standing on a platform. When interaction starts it turns around, makes its
 * collider touchable and starts a hint loop that sets an animator float every second. When
 * interaction stops it turns back, disables touch, cancels the loop and forces the standing idle.
 * Holding the platform handle pins the hint value to 1, and animator events play voice and
 * footstep sounds.
 */
using UnityEngine;

public class FireFighterInPlatform : MonoBehaviour, AnimatorEventReceiver, AnimalInPlatform
{
	private Animator animator;

	[SerializeField]
	private PlatformHandle platformHandle;

	#region Animalinplatform
	void AnimalInPlatform.StartInteract()
	{
		TurnBack();
	}
	
	void AnimalInPlatform.StopInteract()
	{
		TurnNormal();
	}
	#endregion
	
	#region MonoBehaviour functions
	/// <summary>
	/// Touch stays off until StartInteract turns the character around. The handle events drive
	/// isHint1Enabled for ChangeHint.
	/// </summary>
	private void Start()
	{
		animator = GetComponentInChildren<Animator>();
		DisableTouch();


		platformHandle.OnHandleTouch += OnHandleTouchHandler;
		platformHandle.OnHandleRelease += OnHandleReleaseHandler;
	}
	#endregion
	/// <summary>
	/// Cross-fades over 0.3 s on layer 0 from the start of the clip. It is skipped when layer 0
	/// already has that state, unless forcePlay is set, so SitIdle never restarts while Idle always
	/// does.
	/// </summary>
	private bool PlayAnimation(string animationName, bool forcePlay = false)
	{
		bool success = false;
		if(forcePlay || !IsPlaying(animationName))
		{
			animator.CrossFade(animationName, .3f, 0, 0);
			success = true;
		}
		return success;
	}
	
	private bool IsPlaying(string name)
	{
		AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		return currentAnimatorStateInfo.IsName(name);
	}
	
	/// <summary>
	/// Tweens to 180 degrees of yaw over 0.5 s; TurnNormal tweens back to zero.
	/// </summary>
	private void TurnBack()
	{
		LeanTween.rotate(gameObject, new Vector3(0, 180, 0), .5f);
		EnableTouch();
		StartHintInvoke();
	}
	
	private void TurnNormal()
	{
		LeanTween.rotate(gameObject, Vector3.zero, .5f);
		DisableTouch();
		CancelHintInvoke();
		PlayStandAnimation();
	}
	public void PlaySitAnimation()
	{
		PlayAnimation("SitIdle");
	}
	
	public void PlayStandAnimation()
	{
		PlayAnimation("Idle", true);
	}
	
	public void EnableTouch()
	{
		collider.enabled = true;
	}
	
	public void DisableTouch()
	{
		collider.enabled = false;
	}

	public void StartHintInvoke()
	{
		PlayHintAnimation();
	}
	
	public void CancelHintInvoke()
	{
		CancelInvoke("ChangeHint");
	}
	
	private void PlayHintAnimation ()
	{
		PlayAnimation("StartHint");
		InvokeRepeating("ChangeHint", 1, 1);		
	}
	
	private bool isHint1Enabled = true;
	private float lastHintValue = -1;
	/// <summary>
	/// While the handle is held the value is always 1. Otherwise a 0 is always followed by a 1, and
	/// after a 1 a random draw in 0..5 gives 1 only above 3, about 40% of the time; for example a
	/// draw of 1.2 gives 0 and forces 1 next.
	/// </summary>
	private void ChangeHint ()
	{
		float newValue;
		if(isHint1Enabled == false)
		{
			newValue = 1;
		}
		else if(lastHintValue == 0)
		{
			newValue = 1;
		}
		else
		{
			newValue = Random.Range(0f, 5f) > 3f ? 1 : 0;
		}
		lastHintValue = newValue;

		animator.SetFloat("hint", newValue);
	}
	
	#region AnimatorEventReceiver
	/// <summary>
	/// Event names are compared exactly; any other name does nothing.
	/// </summary>
	public void OnAnimationEvent(string eventName)
	{
		if(eventName == "OnHint")
		{
			SoundManager.Play("DPFF_VO_EX_OllieHey", "Sounds_FFOllieCollection");
		}

		if(eventName == "OnWalking")
		{
			SoundManager.Play("Walk", "Sounds_FFOllieCollection");
		}
	}
	#endregion

	private void OnHandleTouchHandler()
	{
		isHint1Enabled = false;
	}

	private void OnHandleReleaseHandler()
	{
		isHint1Enabled = true;
	}
}
