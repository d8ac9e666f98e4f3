/*
 * Turns a touch-dragged crank into rotation events. It tracks one finger from touch to release,
 * measures the angle that finger sweeps around the handle's screen-space center each frame, spins
 * the handle model by it and reports it as a fraction of a turn. EnableHandle turns on the
 * collider and captures the center, so it must run before drags are measured.
 */
using UnityEngine;

using DPCommon;

public class PlatformHandle : MonoBehaviour {

	public delegate void PlatformHandleHandler(float turns);
	public delegate void PlatformHandleTouchHandler();
	public event PlatformHandleHandler OnHandleRotate;
	public event PlatformHandleTouchHandler OnHandleTouch;
	public event PlatformHandleTouchHandler OnHandleRelease;
	
	[SerializeField] private Transform handleModel;
	[SerializeField] private float automaticRotationDegrees;
	
	/// <summary>
	/// -1 means no finger is tracking the handle; only the first finger to touch is tracked.
	/// </summary>
	private int fingerId = -1;
	
	private Vector2 centerPosition;
	private Vector2 currentPosition;
	private Vector2 oldPosition;
	private bool checkMovement = false;
	private AudioSource handleSound;
	
	void Start () {
		DisableHandle();
		GetComponent<DPRaycastReceiver>().OnTouch += this.HandleOnTouch;
		DPTouchEventSender.Instance.OnTouchUp += this.HandleOnTouchUp;
	}
	
	void OnDestroy() {
		if (DPTouchEventSender.Instance != null) {
			DPTouchEventSender.Instance.OnTouchUp -= this.HandleOnTouchUp;
		}
	}
	
	private void HandleOnTouch (DPRaycastHit hit) {
		if (fingerId == -1) {
			fingerId = hit.touch.fingerId;
			oldPosition = hit.touch.touchPosition;
			SoundManager.Play("DPFF_SFX_BasketMoveStart", "Sounds_PlaformCollection");
			if (OnHandleTouch != null) {
				OnHandleTouch();
			}
		}
	}
	
	private void HandleOnTouchUp (DPTouch touch) {
		if (fingerId == touch.fingerId) {
			fingerId = -1;
			SoundManager.Play("DPFF_SFX_BasketMoveEnd", "Sounds_PlaformCollection");
			SoundManager.Stop("DPFF_SFX_BasketMove", "Sounds_PlaformCollection");
			if (OnHandleRelease != null) {
				OnHandleRelease();
			}
		}
	}
	
	public void EnableHandle() {
		collider.enabled = true;
		checkMovement = true;
		// The center is captured once here, so it stays fixed if the handle later moves on screen.
		centerPosition = Camera.main.WorldToScreenPoint(this.transform.position);
	}
	
	public void DisableHandle() {
		collider.enabled = false;
		fingerId = -1;
	}
	
	void Update () {
		if (fingerId != -1) {
			CheckMovement();
		}
	}
	
	private void CheckMovement() {
		currentPosition = DPInput.GetTouch(fingerId).touchPosition;
		
		// The angle is unsigned, so the next test picks the direction; steps of 1 degree or less
		// are dropped, though oldPosition still updates.
		float angle = Vector3.Angle(currentPosition - centerPosition, oldPosition - centerPosition);
		if (angle > 1f) {
			// Moving up right of center, or down left of center, rotates by a negative angle; any
			// other motion rotates by a positive one.
			if (currentPosition.x > centerPosition.x && currentPosition.y > oldPosition.y || currentPosition.x < centerPosition.x && currentPosition.y < oldPosition.y) {
				handleModel.Rotate(new Vector3(0f, 0f, -angle));
			}
			else {
				handleModel.Rotate(new Vector3(0f, 0f, angle));
			}
			if (OnHandleRotate != null) {
				// Reports a fraction of a turn, so 90 degrees gives 0.25, whichever way the finger
				// turns.
				OnHandleRotate(angle/360f);
				if (handleSound == null || (handleSound != null && !handleSound.isPlaying)) {
					handleSound = SoundManager.Play("DPFF_SFX_BasketMove", "Sounds_PlaformCollection");
				}
			}
		}
		
		oldPosition = currentPosition;
	}
	
	public void MoveAutomatic() {
		if (checkMovement) {
			checkMovement = false;
		}
		handleModel.Rotate(new Vector3(0f, 0f, automaticRotationDegrees));
		if (handleSound == null || (handleSound != null && !handleSound.isPlaying)) {
			handleSound = SoundManager.Play("DPFF_SFX_BasketMove", "Sounds_PlaformCollection");
		}
	}
}
