/*
 * Runs a pop-in start button. Start hides it at zero scale with its collider off, ShowButton
 * scales it up and enables the collider only when that tween ends, and a touch-and-release runs
 * the stored delegate and scales it away.
 */
using UnityEngine;
using System;

using DPCommon;

public class StartButton : MonoBehaviour {
	
	private System.Action OnTouchDelegate = () => {};
	
	void Start() {
		this.GetComponent<DPRaycastReceiver>().OnTouchAndRelease += this.HandleOnTouchAndRelease;
		DisableCollider();
		this.transform.localScale = Vector3.zero;
	}
	
	private void HandleOnTouchAndRelease (DPRaycastHit touch) {
		// Touches are ignored while the screen overlay is covering the screen.
		if (CsMainScreenOverlay.IsScreenCovering()) {
			return;
		}
		OnTouchDelegate();
		HideButton();
	}
	
	public void ShowButton(System.Action completeDelegate) {
		OnTouchDelegate = completeDelegate;
		LeanTweenParams tween = new LeanTweenParams();
		tween.easeType = LeanTweenType.easeOutBack;
		tween.onComplete = "EnableCollider";
		LeanTween.scale(this.gameObject, Vector3.one, 0.5f, tween.ToHash());
	}
	
	private void HideButton() {
		DisableCollider();
		LeanTweenParams tween = new LeanTweenParams();
		tween.easeType = LeanTweenType.easeInBack;
		tween.onComplete = "DisableCollider";
		LeanTween.scale(this.gameObject, Vector3.zero, 0.5f, tween.ToHash());
	}
	
	private void EnableCollider() {
		collider.enabled = true;
	}
	
	private void DisableCollider() {
		collider.enabled = false;
	}
}
