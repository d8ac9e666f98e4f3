/*
 * Plays the firefighter's animations by cross-fading on Animator layer 0, and plays the sounds
 * that go with some clips, using the parent FireFighter's sound dictionary id. It sits on a child
 * object, and Awake finds the FireFighter on the direct parent. While it is enabled, a repeating
 * Invoke sets a random randomIdle value every two seconds, and OnDisable stops it. It also holds
 * the hug and kiss points used by rescue scenes.
 */
using System;
using UnityEngine;
using System.Reflection;

public class FireFighterAnimationHelper : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private Transform beHugPosition;
	[SerializeField]
	private Transform hugPosition;
	[SerializeField]
	private Transform kissPosition;
	[SerializeField]
	private ParticleSystem kissHeart;
	
	private FireFighter fireFighter;
	
	public Transform BeHugPosition
	{
		get
		{
			return beHugPosition;
		}
	}
	
	public Transform HugPosition
	{
		get
		{
			return hugPosition;
		}
	}
	
	public Transform KissPosition
	{
		get
		{
			return kissPosition;
		}
	}

	private void Awake()
	{
		fireFighter = transform.parent.GetComponent<FireFighter>();
	}

	private void OnDisable()
	{
		CancelInvoke("UpdateRandomIdleValue");
	}
	
	private void OnEnable()
	{
		UpdateRandomIdleValue();
	}
	
	private void UpdateRandomIdleValue()
	{
		if(animator != null && animator.isActiveAndEnabled)
		{
			animator.SetFloat("randomIdle", UnityEngine.Random.Range(0f, 1f));
		}
		
		// Reschedules even while the animator is inactive, so the loop keeps going until the
		// component is disabled.
		Invoke("UpdateRandomIdleValue", 2.0f);
	}

	public void Play(string animationName, float crossFadeTime = 0.3f, bool forcePlay = true)
	{
		// PlayMoveAnimation passes false so that repeated move calls don't restart the run, ladder
		// or stair clip.
		if(!forcePlay && IsPlaying(animationName))
		{
			return;
		}
		
		PlayAnimationSound(animationName);
		animator.CrossFade(animationName, crossFadeTime, 0, 0);
	}
	
	public void PlayMoveAnimation(AnimalMoveType type)
	{
		if(type == AnimalMoveType.Walk)
		{
			Play("Run", 0.1f, false);
		}
		else if(type == AnimalMoveType.ClimbLadder)
		{
			Play("ClimbLadder", 0.1f, false);
		}
		else
		{
			// Any move type other than Walk or ClimbLadder plays the stair clip.
			Play("ClimbStair", 0.1f, false);
		}
	}

	private bool IsPlaying(string name)
	{
		var currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		return currentStateInfo.IsName(name);
	}
	
	public void PlayIdleAnimation()
	{
		if(!IsPlaying("Idle"))
		{
			Play("Idle");
		}
	}
	
	public void PlayWaterAnimation()
	{
		// Reacts only from Idle, so water that hits during other actions shows nothing.
		if( IsPlaying("Idle") )
		{
			Play("ReactToWater", 0.3f, true);
		}
	}
	
	public void PlaySaveAnimalAnimation()
	{
		animator.SetFloat("randomGoodJob", UnityEngine.Random.Range(0f, 1f));
		Play("PickUpSurvivor", 0.3f, true);
	}
	
	private void OnAnimationEvent(string eventName)
	{
		var method = GetType().GetMethod(eventName);
		if( method != null)
		{
			method.Invoke(this, null);
		}
	}

	public void PlayAnimationSound(string animationName)
	{
		// Any animation other than ReactToWater cuts off a water reaction sound that is still
		// playing.
		TryStopAnimationSound(animationName, "ReactToWater");
		
		if(animationName == "ReactToWater"
			|| animationName == "BeHug"
			|| animationName == "AskForTool"
			|| animationName == "OpenDoor1"
			|| animationName == "GetLadder")
		{
			SoundManager.Play(animationName, fireFighter.GetSoundsDictionaryID());
		}
		
		// GetLadder plays both its own sound and the ladder-placing sound.
		if(animationName == "GetLadder")
		{
			SoundManager.Play("DPFF_SFX_LadderPut", fireFighter.GetSoundsDictionaryID());
		}
	}
	
	private bool TryStopAnimationSound(string animationName, string soundName)
	{
		if(animationName != soundName)
		{
			return TryStopSound(soundName);
		}
		
		return false;
	}
	
	private bool TryStopSound(string soundName)
	{
		if(SoundManager.IsPlaying(soundName, fireFighter.GetSoundsDictionaryID()))
		{
			SoundManager.Stop(soundName, fireFighter.GetSoundsDictionaryID());
			return true;
		}
		return false;
	}
	
	public void PlayKissAnimation()
	{
		Play("Kiss");
		
		if(kissHeart != null)
		{
			kissHeart.Play();
		}
	}
}
