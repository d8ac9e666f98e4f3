/*
 * Pulses a light between zero and maximum intensity and fades the siren sound in and out when S is
 * pressed. Update moves the intensity toward its target and flips the target on arrival, but only
 * while the target volume is nonzero. Muting with S therefore also freezes the pulsing at
 * whichever end it reached.
 */
using UnityEngine;
using System.Collections;

public class SirenV2 : MonoBehaviour {
	
	public float maxIntensity;
	public float speed;
	public Color blueColor;
	public Color redColor;

	private float targetIntensity;
	private int lightenedCounter;

	private static SirenV2 instance;
	public static SirenV2 Instance {
		get {
			return instance;
		}
	}

	private Light lightComponent;

	public AudioSource sirenSound;
	private float targetVolume;
	

	private void Awake() {
		instance = this;
		lightComponent = GetComponent<Light>();
	}
	
	void Start () {
		lightComponent.intensity = 0f;
		targetIntensity = maxIntensity;
		lightComponent.color = blueColor;
		targetVolume = 1f;
	}
	
	void Update () {
		if (lightComponent.intensity != targetIntensity) {
			lightComponent.intensity = Mathf.MoveTowards(lightComponent.intensity, targetIntensity, Time.deltaTime*speed);
		} else {
			if (targetVolume != 0) {
				if (targetIntensity == 0) {
					lightenedCounter++;
					// Intensity starts at 0 and rises first, so the counter reaches 2 on the
					// second return to zero. Each color therefore lasts two bright flashes.
					if (lightenedCounter == 2) {
						lightenedCounter = 0;
						lightComponent.color = lightComponent.color == blueColor? redColor: blueColor;
					}
				}
				targetIntensity = targetIntensity == maxIntensity? 0: maxIntensity;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.S)) {
			targetVolume = targetVolume == 0? 1: 0;
		}
		
		// Volume changes by one unit per second, so a full fade in or out takes one second.
		sirenSound.volume = Mathf.MoveTowards(sirenSound.volume, targetVolume, Time.deltaTime);
	}


	IEnumerator RedLight() {
		yield return new WaitForSeconds(2f);
	}

	void OnTriggerExit(Collider collider) {
		var sirenReceiver = collider.GetComponent<SirenReceiver>();
		if (sirenReceiver != null) {
			sirenReceiver.enabled = false;
		}
	}
}
