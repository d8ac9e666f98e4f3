/*
 * Drives a movable platform. It tweens in from a start point, carries animals parented to fixed
 * stand slots, and moves either by timed tweens or by a child handle the player turns. It also
 * switches the main camera between a focus view and an overview. Animals added through
 * AttachElephantToPlatform or PutAnimalInPlatform go into animalList, which the zoom methods use
 * to stop or start their interaction and GetLastSaveAnimal reads from the end.
 * MoveToPositionByHandle resets moveDegree and runs a coroutine that turns handle rotation into
 * progress, takes over automatically past a threshold, then calls the completion delegate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using DPCommon;

public class FireTruckPlatform : MonoBehaviour {

	[SerializeField] private float speed = 1f;
	[SerializeField] private Transform[] animalStandPositions;
	[SerializeField] private Camera focusCamera;
	[SerializeField] private Camera overviewCamera;
	[SerializeField] private FireFighterInPlatform elephant;
	[SerializeField] private Transform elephantPosition;
	
	private List<AnimalInPlatform> animalList = new List<AnimalInPlatform>();
	private int animalCount = 0;
	private RoomToolHelper toolHelper;
	
	[SerializeField] private float automaticSpeed = 0.01f;
	[SerializeField] private float moveAutomaticThreshold = 0.75f;
	
	/// <summary>
	/// Looks up the first RoomToolHelper among the children on first use and caches it for later
	/// calls.
	/// </summary>
	public RoomToolHelper ToolHelper {
		get {
			if (toolHelper == null) {
				toolHelper = GetComponentInChildren<RoomToolHelper>();
			}
			return toolHelper;
		}
	}
	
	private void AttachElephantToPlatform() {
		if (elephant != null) {
			elephant.transform.parent = elephantPosition;
			elephant.transform.localPosition = Vector3.zero;
			elephant.transform.localRotation = Quaternion.identity;
			elephant.transform.localScale = Vector3.one;
			elephant.PlayStandAnimation();
			// The elephant joins animalList only when it carries an AnimalInPlatform component, so
			// the zoom methods can toggle its interaction.
			if (elephant.GetComponent(typeof(AnimalInPlatform)) as AnimalInPlatform != null) {
				animalList.Add(elephant.GetComponent(typeof(AnimalInPlatform)) as AnimalInPlatform);
			}
		}
	}
	
	public void ShowPlatform(Vector3 startPosition, Vector3 endPosition, System.Action completeDelegate) {
		AttachElephantToPlatform();
		ToolHelper.HideTools();
		ToolHelper.ShowTool(ToolType.Cannon);
		// Stored so OnShowPlatformFinish, called by name when the 2-second tween ends, can invoke
		// it.
		ShowPlatformDelegate = completeDelegate;
		this.transform.position = startPosition;
		LeanTweenParams tween = new LeanTweenParams();
		tween.onComplete = "OnShowPlatformFinish";
		LeanTween.move(gameObject, endPosition, 2f, tween.ToHash());
	}
	
	public void HidePlatform(Vector3 hidePosition) {
		LeanTween.move(gameObject, hidePosition, 1f);
	}
	
	/// <summary>
	/// Defaults to an empty lambda so OnShowPlatformFinish can call it without a null check.
	/// </summary>
	private System.Action ShowPlatformDelegate = () => {};
	
	private void OnShowPlatformFinish() {
		ShowPlatformDelegate();
	}
	
	public void MoveTo(Vector3 targetPosition, System.Action completeDelegate = null, LeanTweenType easeType = LeanTweenType.easeInOutCubic) {
		// Duration scales with distance, so the platform keeps the same average speed; for
		// example, 4 units at speed 1 takes 4 seconds.
		float time = Vector3.Distance(this.transform.position, targetPosition) / speed;
		LeanTweenParams tween = new LeanTweenParams();
		tween.onComplete = "OnMoveToFinish";
		// The delegate travels as the tween's completion parameter and is cast back in
		// OnMoveToFinish, which skips it when null.
		tween.onCompleteParams = completeDelegate;
		tween.easeType = easeType;
		LeanTween.move(gameObject, targetPosition, time, tween.ToHash());
		SoundManager.Play("DPFF_SFX_BasketMoveStart", "Sounds_PlaformCollection");
		SoundManager.Play("DPFF_SFX_BasketMove", "Sounds_PlaformCollection");
	}
	
	private void OnMoveToFinish(object p) {
		System.Action completeDelegate = (System.Action)p;
		if (completeDelegate != null) {
			completeDelegate();
		}	
	}
	
	public void AttachMainCamera() {
		Camera.main.transform.parent = this.transform;
	}
	
	public void DettachMainCamera() {
		Camera.main.transform.parent = null;
	}
	
	public void ZoomInCamera() {
		CameraHelper.MoveCamera(Camera.main, this.focusCamera, 1f, true, true);
		foreach (AnimalInPlatform animal in animalList) {
			animal.StopInteract();
		}
	}
	
	public void ZoomInCamera(float time) {
		CameraHelper.MoveCamera(Camera.main, this.focusCamera, time, true, true);
		foreach (AnimalInPlatform animal in animalList) {
			animal.StopInteract();
		}
	}
	
	public void ZoomOutCamera() {
		CameraHelper.MoveCamera(Camera.main, this.overviewCamera, 1f, true, true);
		foreach (AnimalInPlatform animal in animalList) {
			animal.StartInteract();
		}
	}
	
	public void PutAnimalInPlatform(FireFighterAnimal animal) {
		AnimalInPlatform animalInPlatform = animal.GetComponent(typeof(AnimalInPlatform)) as AnimalInPlatform;
		if (animalInPlatform != null) {
			animalList.Add(animalInPlatform);
		}
		// Each new animal takes the next stand slot in order, so at most
		// animalStandPositions.Length animals can be placed.
		animal.transform.parent = animalStandPositions[animalCount];
		animalCount++;
		
		float time = 0.5f;
		// Local position, rotation and scale all tween to identity over 0.5 seconds, so the animal
		// settles into its slot from wherever it was.
		LeanTween.moveLocal(animal.gameObject, Vector3.zero, time);
		LeanTween.rotateLocal(animal.gameObject, Vector3.zero, time, new Hashtable());
		LeanTween.scale(animal.gameObject, Vector3.one, time);
	}
	
	private bool shake = false;
	private Vector3 startPosition, targetPosition, startRotation, targetRotation;
	
	/// <summary>
	/// Records the pose to jitter around; Update moves toward random points within 0.2 units of it
	/// until StopShake clears the flag after 0.5 seconds.
	/// </summary>
	public void Shake() {
		shake = true;
		startPosition = this.transform.position;
		startRotation = this.transform.eulerAngles;
		Invoke("StopShake", 0.5f);
	}
	
	private void StopShake() {
		shake = false;
	}
	
	void Update () {
		if (shake) {
			targetPosition = UnityEngine.Random.insideUnitSphere * 0.2f + startPosition;
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, 0.2f);
		}
	}
	
	public void MoveToPositionByHandle(Vector3 targetPosition, System.Action completeDelegate = null) {
		// Reset so each handle-driven move starts from zero progress.
		moveDegree = 0f;
		StartCoroutine(MoveByHandle(targetPosition, completeDelegate));
	}
	
	private float moveDegree;
	
	private IEnumerator MoveByHandle(Vector3 targetPosition, System.Action completeDelegate) {
		Vector3 startPosition = transform.position;
		// The handle is enabled only after a one-second wait.
		yield return new WaitForSeconds(1f);
		PlatformHandle handle = this.GetComponentInChildren<PlatformHandle>();
		handle.EnableHandle();
		handle.OnHandleRotate += this.HandleOnHandleRotate;
		handle.OnHandleTouch += this.HandleOnHandleTouch;
		handle.OnHandleRelease += this.HandleOnHandleRelease;
		bool movedAutomatic = false;
		Vector3 futurePosition = Vector3.zero;
		// moveDegree is progress, 0 at startPosition and 1 at targetPosition; Vector3.Lerp clamps
		// it, so futurePosition stops at the target even past 1, and the loop ends once progress
		// exceeds 1 and the platform is within 0.01 of that point.
		do {
			if (moveDegree <= 1f) {
				UpdateMoveDegree(handle, ref movedAutomatic);
			}
			futurePosition = Vector3.Lerp(startPosition, targetPosition, moveDegree);
			// Eases toward the progress point at 5 times the frame time per frame rather than
			// jumping, so handle turns move the platform smoothly.
			transform.position = Vector3.Lerp(transform.position, futurePosition, Time.deltaTime * 5f);
			yield return null;
		} while (moveDegree <= 1f || Vector3.Distance(futurePosition, transform.position) > 0.01f);
		handle.DisableHandle();
		handle.OnHandleTouch -= this.HandleOnHandleTouch;
		handle.OnHandleRelease -= this.HandleOnHandleRelease;
		SoundManager.Stop("DPFF_SFX_BasketMove", "Sounds_PlaformCollection");
		SoundManager.Play("DPFF_SFX_BasketMoveEnd", "Sounds_PlaformCollection");
		if (completeDelegate != null) {
			completeDelegate();
		}
		StopCoroutine(MoveByHandle(targetPosition, completeDelegate));
	}
	
	private void UpdateMoveDegree(PlatformHandle handle, ref bool movedAutomatic) {
		// Once progress passes moveAutomaticThreshold, handle rotation is unsubscribed once and
		// progress grows by automaticSpeed each frame; with the defaults, about 26 frames carry it
		// from just over 0.75 past 1.
		bool needAutomatic = moveDegree > moveAutomaticThreshold;
		if (needAutomatic) {
			if (!movedAutomatic) {
				handle.OnHandleRotate -= this.HandleOnHandleRotate;
				movedAutomatic = true;
			}
			moveDegree += automaticSpeed;
			handle.MoveAutomatic();
		}
	}
	
	private void HandleOnHandleRelease () {
	}
	
	private void HandleOnHandleTouch () {
	}
	
	/// <summary>
	/// A full handle turn (turns = 1) adds a third of the path, so three turns would cover it,
	/// though the automatic phase takes over past the threshold.
	/// </summary>
	private void HandleOnHandleRotate (float turns) {
		moveDegree += turns/3f;
	}
	
	/// <summary>
	/// Returns the most recently added animal, so the list must not be empty.
	/// </summary>
	public AnimalInPlatform GetLastSaveAnimal() {
		return animalList[animalList.Count - 1];
	}
}
