/*
 * Drives one animal character in the fire station scenes by turning short touches into tap
 * reactions, looping a want-to-dress animation and playing sounds on animation events. Start
 * caches the animator and state machine and hooks the raycast receiver's touch and release events,
 * so the other members rely on Start having run. The touch handlers share touchPosition and
 * touchTime to tell a tap apart from a drag or a hold.
 */
using UnityEngine;
using System;
using DPCommon;

public class AnimalInFireStation : MonoBehaviour
{
	private const float WANT_TO_DRESS_ANIMATION_TIME = 2;
	private const float FIRST_RANDOM_INTERVAL_TIME = 5;

	public System.Action OnTapAction;

	[HideInInspector]
	public LeanTweenPath GoToDressingPath;

	public Animator animator;
	public DressingPosition dressingPosition;

	private float MOVE_SPEED = 1f;
	
	[HideInInspector]
	public float RUN_SPEED = 3.6f;
	
	[HideInInspector]
	public float RUN_TO_JUMP_SPEED = 2f;

	private bool isFirstRandomPlayWantToDress = true;
	private bool isDressingFinish = false;

	public AnimalStateMachine stateMachine { get; private set; }

	public enum TapType
	{
		None,
		GarageRoom1,
		GarageRoom2,
		DresingRoom
	}

	public delegate float FloatCallBack();

	/// <summary>
	/// A release counts as a tap only if it is within 25 units of the press position and within 1
	/// second of the press; a finger moved 30 units, or held for 1.2 seconds, gets no reaction.
	/// </summary>
	private static float TOUCH_TYPE_DECIDE_DISTANCE_VALUE = 25.0f;
	private static float TOUCH_TYPE_DECIDE_TIME_VALUE = 1.0f;

	/// <summary>
	/// Stays None until SetTapType is called, and taps then do nothing.
	/// </summary>
	private TapType tapType;

	public FloatCallBack GetUpFromIdleAction;

	[SerializeField]
	private SoundDictionaryContainer soundsCollection;

	[SerializeField]
	private RoomCharacterHead head;
	public RoomCharacterHead Head { get { return head; } }

	void Start ()
	{	
		animator = GetComponent<Animator> ();
		GetComponent<DPRaycastReceiver> ().OnTouch += OnTouch;
		GetComponent<DPRaycastReceiver> ().OnRelease += OnTouchRelease;
		stateMachine = GetComponent<AnimalStateMachine>();
	}

	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}

	private Vector2 touchPosition;
	private float touchTime;
	private void OnTouch(DPRaycastHit touch)
	{
		touchPosition = touch.touch.touchPosition;
		touchTime = Time.time;
	}

	private void OnTouchRelease(DPRaycastHit touch)
	{
		if(Vector2.Distance(touchPosition , touch.touch.touchPosition) > TOUCH_TYPE_DECIDE_DISTANCE_VALUE
		   || Time.time - touchTime > TOUCH_TYPE_DECIDE_TIME_VALUE)
		{
			return;
		}
		switch(tapType)
		{
		default: break;
		case TapType.GarageRoom1:
			if(OnTapAction != null)
			{
				OnTapAction();
			}
			// Objects named Elephant still fire OnTapAction but skip the tap animation.
			if(gameObject.name == "Elephant")
			{
				break;
			}
			animator.Play("TapReaction1");
			break;
		case TapType.GarageRoom2:
			if(OnTapAction != null)
			{
				OnTapAction();
			}
			if(gameObject.name == "Elephant")
			{
				break;
			}
			animator.Play ("TapReaction2");
			break;
		case TapType.DresingRoom:
			animator.Play ("TapDressingRoom");
			break;
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		touchPosition = touch.position;
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{

		if(Vector2.Distance(touchPosition , touch.position) > TOUCH_TYPE_DECIDE_DISTANCE_VALUE)
		{
			return;
		}
		switch(tapType)
		{
		default: break;
		case TapType.GarageRoom1:
			if(OnTapAction != null)
			{
				OnTapAction();
			}
			if(gameObject.name == "Elephant")
			{
				break;
			}
			animator.Play("TapReaction1");
			break;
		case TapType.GarageRoom2:
			if(OnTapAction != null)
			{
				OnTapAction();
			}
			if(gameObject.name == "Elephant")
			{
				break;
			}
			animator.Play ("TapReaction2");
			break;
		case TapType.DresingRoom:
			animator.Play ("TapDressingRoom");
			break;
		}
	}

	public void SetTapType(TapType tapType)
	{
		this.tapType = tapType;
	}

	public void PlayWantToDressAnimation()
	{
		// Once dressing is finished the animation is skipped, even when this is called directly.
		if(!isDressingFinish)
		{
			animator.Play ("WantToDress");
		}
	}

	/// <summary>
	/// Each call queues one WantToDress play and the next call of this method. With randomValue 4,
	/// the first call plays the animation at 11 s and runs again at 13 s; later calls play it at 6
	/// s and run again at 8 s, so each later cycle lasts 7 to 9 seconds.
	/// </summary>
	public void RandomPlayWantToDressAnimation()
	{
		if(isDressingFinish)
		{
			return;
		}
		float randomValue = UnityEngine.Random.Range (3f, 5f);
		if(isFirstRandomPlayWantToDress)
		{
			isFirstRandomPlayWantToDress = false;
			Invoke("PlayWantToDressAnimation" , FIRST_RANDOM_INTERVAL_TIME + 2 + randomValue);
			Invoke("RandomPlayWantToDressAnimation" , 9 + randomValue);
		}
		else
		{
			Invoke ("PlayWantToDressAnimation" , 2 + randomValue);
			Invoke ("RandomPlayWantToDressAnimation" , 4 + randomValue);
		}
	}

	public void StopRandomPlayWantToDressAnimation()
	{
		// Setting the flag makes both want-to-dress methods return early from now on. The
		// parameterless CancelInvoke also drops any pending PlayIdleSound.
		isDressingFinish = true;
		CancelInvoke ("PlayWantToDressAnimation");
		CancelInvoke ("RandomPlayWantToDressAnimation");
		CancelInvoke ();
	}

	public string GetSoundsCollection()
	{
		return soundsCollection.GetDictionaryID ();
	}

	#region Animation Event

	/// <summary>
	/// Each idle animation event queues PlayIdleSound after 1 to 3.5 seconds, and that plays the
	/// Idle sound about half the time.
	/// </summary>
	public void OnRandomIdle1Animation()
	{
		Invoke ("PlayIdleSound" ,UnityEngine.Random.Range(1 , 3.5f));
	}

	public void OnRandomIdle2Animation()
	{
		Invoke ("PlayIdleSound" ,UnityEngine.Random.Range(1 , 3.5f));
	}

	//샤워
	public void OnPumpAnimation()
	{
		SoundManager.PlayOneShot ("DPFF_SFX_TruckPump" , GetSoundsCollection());
	}

	//줄넘기
	public void OnJumpingRopeAnimation()
	{
		SoundManager.PlayOneShot ("DPFF_SFX_GarageSkippingRope" , GetSoundsCollection());
		// The integer Range excludes 10, so only 8 or 9 pass, giving a 2 in 10 chance of an extra
		// Idle sound.
		if(UnityEngine.Random.Range (0, 10) > 7)
		{
			SoundManager.PlayOneShot ("Idle" , GetSoundsCollection());
		}
	}

	//부품 검사
	public void OnTapReaction1()
	{
		SoundManager.Play ("OnTap" , GetSoundsCollection());
		// The horn comes from a fixed truck collection, not from this animal's own collection.
		SoundManager.Play ("DPFF_SFX_TruckHorn" , "Sounds_FSTruckCollection");
	}

	private void PlayIdleSound()
	{
		if(UnityEngine.Random.Range (0f, 10f) > 5)
		{
			SoundManager.Play ("Idle" , GetSoundsCollection());
		}
	}

	public void OnStepping()
	{
		SoundManager.PlayOneShot ("Footsteps" , GetSoundsCollection());
	}

	#endregion

	#region Old Animation Event

	/// <summary>
	/// OnTapReaction2 plays a sound only for the two named collections.
	/// </summary>
	public void OnAnimationEvent(string animationId)
	{
		if(animationId == "OnStepping")
		{
			SoundManager.PlayOneShot ("Footsteps" , GetSoundsCollection());
		}
		if(animationId == "OnTapReaction2")
		{
			if(GetSoundsCollection() == "Sounds_FSZenleTixCollection")
			{
				SoundManager.Play ("SprayOnTap" , "Sounds_FSZenleTixCollection");
			}
			else if(GetSoundsCollection() == "Sounds_FSBipCollection")
			{
				SoundManager.Play ("OnTap" , "Sounds_FSBipCollection");
			}
		}
	}

	#endregion
}
