/*
 * Ends a level with a newspaper photo. It snaps the main camera to a bake camera, renders a
 * texture onto the photo renderer and fades a flash sprite out over 0.7 seconds. It then cuts to
 * the start camera and, a second later, zooms out to the final camera. Only after that zoom
 * finishes does it listen for a touch, which ends the step.
 */
using UnityEngine;

using DPCommon;

public class NewspaperStep : HouseLevelStep {
	
	[SerializeField] private Renderer photoRender;
	[SerializeField] private Camera startCamera;
	[SerializeField] private Camera finalCamera;
	[SerializeField] private Camera bakeCamera;
	[SerializeField] private float zoomOutTime;
	[SerializeField] private SpriteRenderer flash;
	
	protected override void StartStep () {
		BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.VictoryScene, -1f);
		TakePhoto();
	}
	
	private void TakePhoto() {
		CameraHelper.MoveCamera(Camera.main, bakeCamera, 0f, true, false);
		Texture2D photo = this.GetComponentInChildren<BakeTextureHelper>().BakeTexture();
		photoRender.material.mainTexture = photo;
		
		SoundManager.Play("DPFF_SFX_Snapshot", "Sounds_FFAmb");
		ShowFlash();
	}
	
	private void ShowFlash() {
		flash.enabled = true;
		OnFlashIn();
		FlashFadeOut();
	}
	
	private void FlashFadeOut() {
		LeanTween.value(gameObject, "ChangeFLashAlpha", 1f, 0f, 0.7f);
	}
	
	private void ChangeFLashAlpha(float alpha) {
		Color flashColor = flash.color;
		flashColor.a = alpha;
		flash.color = flashColor;
	}
	
	private void OnFlashIn() {
		CameraHelper.MoveCamera(Camera.main, startCamera, 0f, true, false);
		Invoke("CameraZoomOut", 1f);
	}
	
	private void CameraZoomOut() {
		CameraHelper.MoveCamera(Camera.main, finalCamera, zoomOutTime, true, false);
		CameraHelper.OnCameraMoveFinish += this.OnZoomOutFinish;
	}
	
	/// <summary>
	/// Unsubscribes in case the object is destroyed before the zoom-out finishes.
	/// </summary>
	private void OnDestroy() {
		CameraHelper.OnCameraMoveFinish -= this.OnZoomOutFinish;
	}
	
	private void OnZoomOutFinish(Camera cameraToMove) {
		// Removed first so later camera moves from other callers do not run this again.
		CameraHelper.OnCameraMoveFinish -= this.OnZoomOutFinish;
		this.GetComponentInChildren<DPRaycastReceiver>().OnTouch+= this.HandleOnTouch;
	}
	
	private void HandleOnTouch (DPRaycastHit touch) {
		StepEnd();
	}
}
