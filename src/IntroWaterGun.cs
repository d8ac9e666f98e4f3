/*
 * Starts the first ParticleSystem found on this object or its children.
 */
using UnityEngine;

public class IntroWaterGun : MonoBehaviour {

	public void PlayWater() {
		this.GetComponentInChildren<ParticleSystem>().Play();
	}
}
