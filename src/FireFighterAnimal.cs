/*
 * Runs one trapped animal from its rescue to the fire truck. At first it gasps at random times,
 * shows tears and cries in a loop once a listener is detected, and it can't be dragged.
 * SavedByFireFighter stops all of that and starts a timed chain: jump up, turn, move to the hug
 * point, hug, then walk a grid path to the window. Steps are linked by Invoke and by LeanTween
 * completion messages that name methods as strings, so renaming those methods breaks the chain. At
 * the window it becomes draggable; a drop on a FireTruckPlatform hands it over and calls the
 * firefighter's callback, and any other drop flies it back.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DPCommon;

public class FireFighterAnimal : RoomCharacter , AnimatorEventReceiver, WaterInteractive, AnimalInPlatform
{
	[SerializeField]
	private AnimalType type;
	[SerializeField]
	private EffectPlayer tears;

	private Vector3 flyBackPosition;
	private Transform hugPosition;
	private System.Action SavedAnimationDelegate = () => {};
	private System.Action HugDelegate = () =>{};
	private RoomGridManager gridManager;
	private Queue<GridIndex> path;
	private Animator animator;
	private DPDragOnPlane drag;
	private string animalSoundsCollectionId;
	[SerializeField]
	private ListenerDetector listenerDetector;
	
	void WaterInteractive.OnWaterInteractiveCollisionStart()
	{
	}
	
	void WaterInteractive.OnWaterInteractiveCollisionEnd()
	{
	}

	void AnimalInPlatform.StartInteract ()
	{
		// Lets the animal be hit again while it is on the platform, and plays its happy pose.
		collider.enabled = true;
		PlayAnimation("HappyTired", 0.3f);
	}
	
	void AnimalInPlatform.StopInteract ()
	{
		collider.enabled = false;
	}
	public AnimalType Type {
		get {
			return type;
		}
	}

	private void TryGargle()
	{
		Debug.Log("FireFighterAnimal: gargle");
	}
	
	private void Start()
	{
		drag = GetComponent<DPDragOnPlane>();
		drag.OnDragStart += HandleOnDragStart;
		drag.OnDragStop += HandleOnDragEnd;
		
		// Starts facing -Z, with its collider off, so it can't be picked up until it reaches the
		// window.
		transform.forward = Vector3.back;
		animator = GetComponentInChildren<Animator>();
		
		DisableDrag();
		
		animalSoundsCollectionId = GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID();
		
		Gasp();
		tears.PlayParticle();
		// Each detection restarts the crying loop, and SavedByFireFighter ends it.
		listenerDetector.OnListenerDetected += OnListenerDetectedHandler;
	}

	public void SavedByFireFighter(RoomGridManager gridManager, System.Action completeDelegate, Transform hugPosition, System.Action hugDelegate)
	{
		// Stops the crying sound that is playing now as well as the loop that would play it again.
		// StopCoroutine by string only stops loops started by string, which
		// OnListenerDetectedHandler does.
		SoundManager.Stop("DPFF_VO_EX_Crying", animalSoundsCollectionId);
		StopCoroutine("PlayCryingSound");
		this.gridManager = gridManager;
		// This is FireFighter's FindPathToNextRoom, and it is run in AnimalSavedToPlatform.
		SavedAnimationDelegate = completeDelegate;
		this.hugPosition = hugPosition;
		HugDelegate = hugDelegate;
		
		GetUp();
		CancelInvoke("PlayGaspingSound");
		tears.StopParticle();
	}

	public void AskForHelp()
	{
		PlayAnimation("Crying");
	}
	
	/// <summary>
	/// Timeline from the call: JumpUp and a turn toward FireFighterInRoom delayed 0.3 s; at 0.3 s a
	/// 0.5 s move to the hug point; at 1.14 s Hug. FireFighterInRoom must already be set.
	/// </summary>
	private void GetUp()
	{
		PlayAnimation("JumpUp");
		
		RotateTo(FireFighter.FireFighterInRoom.transform.position, "", 0.3f);
		
		Invoke("Move", 0.3f);
		Invoke("Hug", 1.3f - 0.16f);
	}
	
	private void Move()
	{
		LeanTween.move(gameObject, hugPosition.position, 0.5f);
	}
	
	private void Hug()
	{
		HugDelegate();
		PlayAnimation("FlyToHug", 0);
		// The walk to the window starts 2.7 s after the hug, at about 3.84 s in all.
		Invoke("WalkToWindowPoint", 2.7f);
	}
	
	private void PlayAnimation(string animationName, float crossFadeTime = 0.3f)
	{
		// Does nothing while layer 0 is already in that state, so the clip isn't restarted and its
		// sound isn't played twice.
		if(!IsPlaying(animationName))
		{
			TryPlayAnimationSound(animationName);
			animator.CrossFade(animationName, crossFadeTime, 0, 0);
		}
	}

	private bool IsPlaying(string name)
	{
		var currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		return currentStateInfo.IsName(name);
	}

	private void WalkToWindowPoint()
	{
		InitializePathToWindow();
		TryWalkToNextGrid();
	}
	
	/// <summary>
	/// The animal's own grid is removed before the window grid is looked up. If the window grid is
	/// not Path, the path stays empty and the animal stops where it is.
	/// </summary>
	private void InitializePathToWindow()
	{
		path = new Queue<GridIndex>();
		
		var pathHelper = new PathFindingHelper(gridManager);
		var animalGrid = gridManager.GetAnimalGrid();
		gridManager.RemoveAnimalGrid();
		
		var windowGridIndex = gridManager.GetWindowsGridForAnimal();
		
		if(gridManager.GetGrid(windowGridIndex).type == GridType.Path)
		{
			path = pathHelper.GetPath(animalGrid.Index, windowGridIndex);
			
			if(path.Count > 0)
			{
				path.Dequeue();
			}
		}
	}
	
	/// <summary>
	/// Called again by the LeanTween completion message set in WalkTo, so it steps through the
	/// queue one grid at a time. An empty queue, including a path never found, ends at
	/// OnWalktoWindowFinish.
	/// </summary>
	private void TryWalkToNextGrid()
	{
		if(path.Count > 0)
		{
			PlayAnimation("Run");
			
			var gridIndex = path.Dequeue();
			var gridPosition = gridManager.GetGrid(gridIndex).GridPosition;
		
			WalkTo(gridPosition);
		}
		else
		{
			OnWalktoWindowFinish();
		}
	}
	
	private void RotateTo(Vector3 targetPosition, string onComplete = "", float delay = 0)
	{
		var angle = Vector3.Angle(targetPosition - transform.position, transform.forward);
		var direction = targetPosition - transform.position;
		direction.y = 0;
		
		if(angle < 5f || direction.magnitude < 0.1f)
		{
			SendMessage(onComplete, targetPosition, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// Facing the flattened direction for a moment gives the target yaw, then the old
			// rotation is put back so the tween turns from it. At RotateSpeed 180, a 90° turn
			// takes 0.5 s.
			var currentRotation = transform.rotation;
			transform.forward = direction;
			var targetRotationY = transform.eulerAngles.y;
			transform.rotation = currentRotation;
			var time = angle/RotateSpeed;
			
			var param = new LeanTweenParams();
			param.onComplete = onComplete;
			param.onCompleteParams = targetPosition;
			param.delay = delay;
			
			LeanTween.rotateY(gameObject, targetRotationY, time, param.ToHash());
		}
	}

	private void WalkTo(Vector3 targetPosition)
	{
		// Linear motion at WalkSpeed; 2 units at speed 4 take 0.5 s. The turn below takes half
		// that time.
		var time = Vector3.Distance(transform.position, targetPosition) / WalkSpeed;
		
		var param = new LeanTweenParams();
		param.easeType = LeanTweenType.linear;
		param.onComplete = "TryWalkToNextGrid";
		
		LeanTween.move(gameObject, targetPosition, time, param.ToHash());
		
		var angle = Vector3.Angle(targetPosition - transform.position, transform.forward);
		var direction = targetPosition - transform.position;
		direction.y = 0;
		
		// Turns are skipped under 5° or when the horizontal distance is under 0.1, so the
		// flattened direction is never close to zero.
		if(angle > 5f && direction.magnitude > 0.1f)
		{
			var currentRotation = transform.rotation;
			transform.forward = direction;
			var targetRotationY = transform.eulerAngles.y;
			transform.rotation = currentRotation;
			
			var rotateParam = new LeanTweenParams();
			rotateParam.easeType = LeanTweenType.easeOutBack;
			
			LeanTween.rotateY(gameObject, targetRotationY, time/2, rotateParam.ToHash());
		}
	}

	private void OnWalktoWindowFinish()
	{
		// EnableDrag records flyBackPosition before RotateToWindow raises the animal by 0.3, so a
		// missed drop returns it to the lower spot.
		EnableDrag();
		RotateToWindow();
		PlayAnimation("HoldOutHand");
	}
	
	private void RotateToWindow()
	{
		// Yaw 180 faces the animal back toward the start-up facing of Vector3.back, and the 0.5 s
		// lift runs at the same time.
		LeanTween.rotateY(gameObject, 180, 0.5f, new Hashtable());
		LeanTween.move(gameObject, transform.position + new Vector3(0,0.3f,0), 0.5f);
	}

	/// <summary>
	/// RoomAnimalManger calls this right after Instantiate, before Start has run, so drag may still
	/// be unset here. Clamping stays off until EnableDrag.
	/// </summary>
	public void SetDragPlane(DPPlaneController dragPlane)
	{
		if(drag == null)
		{
			drag = GetComponent<DPDragOnPlane>();
		}
		drag.clampIntoPlaneBounds = false;
		drag.planeController = dragPlane;
	}

	private void EnableDrag()
	{
		drag.clampIntoPlaneBounds = true;
		collider.enabled = true;
		flyBackPosition = transform.position;
	}
	
	private void DisableDrag()
	{
		collider.enabled = false;
	}
	
	private void HandleOnDragStart (DPDrag drag)
	{
		// Cancels the lift or fly-back tweens so they don't move the animal against the drag.
		LeanTween.cancel(gameObject);
		PlayAnimation("Floating");
		SoundManager.Play("DPFF_SFX_PickupNPC", animalSoundsCollectionId);
	}

	private void HandleOnDragEnd (DPDrag drag)
	{
		FireTruckPlatform platform;
		if(OnPlatform(drag.currentTouch, out platform))
		{
			AnimalSavedToPlatform(platform);
		}
		else
		{
			FlyBack();
		}
	}

	private void AnimalSavedToPlatform(FireTruckPlatform platform)
	{
		DisableDrag();
		// Removing the drag component means the animal can't be picked up again.
		Destroy(GetComponent<DPDrag>());
		
		PlayAnimalSound("DPFF_VO_EX_HelpedCart");

		platform.PutAnimalInPlatform(this);
		
		SavedAnimationDelegate();
	}

	private bool OnPlatform(DPTouch touch, out FireTruckPlatform platform)
	{
		platform = null;
		
		var ray = Camera.main.ScreenPointToRay(touch.touchPosition);
		// Only hits within 20 units of the camera are checked. RaycastAll results are not ordered
		// by distance, so the first hit with a platform is used, whichever platform that is.
		var hits = Physics.RaycastAll(ray, 20f);
		
		foreach(var hit in hits)
		{
			platform = hit.collider.GetComponent<FireTruckPlatform>();
			
			if(platform != null)
			{
				break;
			}
		}
		
		return platform != null;
	}

	private void FlyBack()
	{	
		var param = new LeanTweenParams();
		param.onComplete = "OnFlyBackFinish";
		
		LeanTween.move(gameObject, flyBackPosition, 0.5f, param.ToHash());
	}
	
	private void OnFlyBackFinish()
	{
		PlayAnimation("StandIdle");
	}

	private void Gasp()
	{
		// The integer overload excludes the maximum, so waits run from 3 to 11 seconds.
		// PlayGaspingSound schedules the next one, and SavedByFireFighter cancels it.
		var time = UnityEngine.Random.Range(3, 12);
		Invoke("PlayGaspingSound", time);
	}
	
	private void PlayGaspingSound()
	{
		PlayAnimalSound("DPFF_VO_EX_Gasping");
		Gasp();
	}

	private void TryPlayAnimationSound(string animationName)
	{
		// Only these animations have sounds, and the sound names match the animation names.
		// FlyToHug also adds a thank-you sound one second later.
		if(animationName == "FlyToHug"
			|| animationName == "JumpUp"
			|| animationName == "Happy")
		{
			PlayAnimalSound(animationName);
			
			if(animationName == "FlyToHug")
			{
				Invoke("PlayThankYouSound", 1f);
			}
		}
	}

	private void PlayThankYouSound()
	{
		PlayAnimalSound("DPFF_VO_EX_ThankYou");
	}
	
	public void PlayAnimalSound(string soundName)
	{
		SoundManager.Play(soundName, animalSoundsCollectionId);
	}
	
	public void OnStepping()
	{
		SoundManager.PlayOneShot("Run", animalSoundsCollectionId);
	}
	
	public void OnAnimationEvent(string eventName)
	{
		switch(eventName)
		{
		case "OnStepping":
			SoundManager.PlayOneShot("Run", animalSoundsCollectionId);
			break;
		// Accepted but ignored, so no sound plays for crying events.
		case "OnCrying":
			break;
		case "OnWalking":
			SoundManager.PlayOneShot("Run", animalSoundsCollectionId);
			break;
		}
	}

	private void OnListenerDetectedHandler()
	{
		StopCoroutine("PlayCryingSound");
		StartCoroutine("PlayCryingSound");
	}

	private IEnumerator PlayCryingSound()
	{
		while(true)
		{
			SoundManager.Play("DPFF_VO_EX_Crying", animalSoundsCollectionId, 1f);
			
			// Integer range, so 5 to 14 seconds pass between cries.
			var seconds = UnityEngine.Random.Range(5, 15);
			yield return new WaitForSeconds(seconds);
		}
	}
}
