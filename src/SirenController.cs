/*
 * Switches the truck siren on and off when the player interacts with its button. Start records the
 * button's starting pose, starts the siren sound and keeps its AudioSource. On each interaction,
 * the button slides to the target position. Whether the audio is playing decides the rest: if it
 * is, the button turns to the target rotation, the sound stops and the window color effect is
 * disabled. If it is not, the button turns back to its start rotation and both are turned on
 * again.
 */
using UnityEngine;

public class SirenController : FireTruckInteractiveElement
{
	[SerializeField]
	private Transform button;

	public float degrees;

	private Vector3 startLocalPos;
	private Quaternion startLocalRotation;

	[SerializeField]
	private Transform targetTransform;
	[SerializeField]
	private WindowColorController windowColorController;

	private AudioSource truckSirenAudio;

	private void Start () {
		base.Start();
		startLocalPos = button.transform.localPosition;
		startLocalRotation = button.transform.localRotation;
		truckSirenAudio = SoundManager.Play("DPFF_SFX_TruckSiren", "Sounds_RoadTruckCollection");
	}

	public override void OnInteractStart(DPCommon.DPRaycastHit raycastHit) {
		var tweenParams = new LeanTweenParams();
		tweenParams.easeType = LeanTweenType.easeOutCubic;
		LeanTween.moveLocal(button.gameObject, targetTransform.localPosition, 0.25f, tweenParams.ToHash());

		if (truckSirenAudio.isPlaying) {
			LeanTween.rotateLocal(button.gameObject, targetTransform.localRotation.eulerAngles, 0.25f, tweenParams.ToHash());
			SoundManager.Stop("DPFF_SFX_TruckSiren", "Sounds_RoadTruckCollection");
			windowColorController.SetEnabled(false);
		} else {
			LeanTween.rotateLocal(button.gameObject, startLocalRotation.eulerAngles, 0.25f, tweenParams.ToHash());
			SoundManager.Play("DPFF_SFX_TruckSiren", "Sounds_RoadTruckCollection");
			windowColorController.SetEnabled(true);
		}
	}
}
