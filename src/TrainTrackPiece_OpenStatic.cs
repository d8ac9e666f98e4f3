/*
 * Shows each traffic light in its final Open pose by starting the clip at its end with zero speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainTrackPiece_OpenStatic : MonoBehaviour {
	[SerializeField]
	private List<Animation> trafficLights;

	void Start () {
		foreach(var light in trafficLights) {
			light["Open"].time = light["Open"].length;
			light["Open"].speed = 0;
			light.Play("Open");
		}
	}
}
