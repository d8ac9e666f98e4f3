/*
 * When the road piece's action runs, plays the Open animation on every traffic light and a railway
 * bell sound at the sound position.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainTrackPiece_ClosedToOpen : InteractiveRoadPiece {

	[SerializeField]
	private List<Animation> trafficLights;

	[SerializeField]
	private Transform soundPosition;

	protected override void ExecuteAction() {
		foreach (var light in trafficLights) {
			light.Play("Open");
		}
		SoundManager.Play("DPFF_SFX_DrivingRailwayOpenBell", "Sounds_RoadEnvironmentCollection", -1, -1, -1, 0, soundPosition);
	}

}
