/*
 * Plays the toy's animation on interaction and ignores interactions while it is already playing.
 */
using UnityEngine;

public class ToyController : FireTruckInteractiveElement 
{
	[SerializeField]
	private Animation toyAnimation;
	private float lastFrame;

	public override void OnInteractStart(DPCommon.DPRaycastHit raycastHit) {
		if (!toyAnimation.isPlaying) {
			toyAnimation.Play();
		}
	}
}
