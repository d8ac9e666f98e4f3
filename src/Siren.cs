/*
 * Fades a color back and forth between red and blue every frame. It either shows that color on a
 * spotlight or sends it to subscribers, and it switches receivers on and off as they enter or
 * leave its trigger. Awake stores this object as the shared instance that receivers subscribe to.
 * In spotlight mode, Awake also turns off any sphere collider and activates the light. Start sets
 * red as the first color and blue as the first target.
 */
using UnityEngine;

public class Siren : MonoBehaviour {

	public float speed;
	public Color intermediateColor;
	public Color blueColor;
	public Color redColor;

	private Color currentColor;
	private Color targetColor;

	public GameObject spotLight;
	
	public SirenMode sirenMode = SirenMode.SpotLight;
	public enum SirenMode {
		Colliders,
		SpotLight
	}

	private enum LightState {
		BlueState,
		IntermediateState,
		RedState
	}
	
	private static Siren instance;
	public static Siren Instance {
		get {
			return instance;
		}
	}
	
	private LightState previousState = LightState.RedState;
	
	private LightState currentState = LightState.IntermediateState;

	private void Awake() {
		instance = this;
		if (sirenMode == SirenMode.SpotLight) {
			var collider = GetComponent<SphereCollider>();
			if (collider != null) {
				collider.enabled = false;
			}
			spotLight.SetActive(true);
		}
	}
	
	void Start () {
		currentColor = redColor;
		targetColor = blueColor;
	}
	
	public delegate void OnSirenEvent(Color currentColor);
	public event OnSirenEvent OnSirentEventHandler;


	void Update () {
		// Each channel moves at most speed*deltaTime per frame, so with speed 2 at 60 fps a
		// channel going from 0 to 1 takes 30 frames.
		var r = Mathf.MoveTowards(currentColor.r, targetColor.r, Time.deltaTime*speed);
		var g = Mathf.MoveTowards(currentColor.g, targetColor.g, Time.deltaTime*speed);
		var b = Mathf.MoveTowards(currentColor.b, targetColor.b, Time.deltaTime*speed);
		var a = Mathf.MoveTowards(currentColor.a, targetColor.a, Time.deltaTime*speed);
		currentColor = new Color(r, g, b, a);
		if (sirenMode == SirenMode.Colliders) {
			if (OnSirentEventHandler != null) {
				OnSirentEventHandler(currentColor);
			}
		} else {
			spotLight.light.color = currentColor;
		}
		
		// Exact equality is reached because MoveTowards returns the target itself once it is
		// within one step. The target then flips, which makes the fade reverse.
		if (currentColor == targetColor) {
			if (targetColor == blueColor) {
				targetColor = redColor;
			} else {
				targetColor = blueColor;
			}
		}

	}

	void OnTriggerEnter(Collider collider) {
		Debug.Log("OnTriggerEnter" + collider.transform.name);
		var sirenReceiver = collider.GetComponent<SirenReceiver>();
		if (sirenReceiver != null) {
			sirenReceiver.enabled = true;
		}
	}
	
	void OnTriggerExit(Collider collider) {
		var sirenReceiver = collider.GetComponent<SirenReceiver>();
		if (sirenReceiver != null) {
			sirenReceiver.enabled = false;
		}
	}
	
	
}
