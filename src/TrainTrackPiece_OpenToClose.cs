using UnityEngine;
using System.Collections.Generic;

public class TrainTrackPiece_OpenToClose : InteractiveRoadPiece {
	
	[SerializeField]
	private List<Animation> trafficLights;

	[SerializeField]
	private Transform soundPosition;

	/// <summary>
	/// Every light starts frozen on the first (open) frame of "Close", because speed 0 stops it advancing.
	/// </summary>
	private void Start() {
		foreach (var light in trafficLights) {
			light["Close"].time = 0;
			light["Close"].speed = 0;
			light.Play("Close");
		}
	}


	protected override void ExecuteAction() {
		foreach (var light in trafficLights) {
			light["Close"].speed = 1;
			light.Play("Close");
		}
		// The bell plays from soundPosition as the lights close.
		SoundManager.Play("DPFF_SFX_DrivingRailwayOpenBell", "Sounds_RoadEnvironmentCollection", -1, -1, -1, 0, soundPosition);
	}

}
