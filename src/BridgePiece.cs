/*
 * Starts the bridge frozen at the end of its "Open" clip. When the road piece's action fires, each
 * traffic light plays "Open" and the bridge plays "Close".
 */
using UnityEngine;
using System.Collections.Generic;

public class BridgePiece : InteractiveRoadPiece {
    [SerializeField] private Animation bridgeAnimation;
    [SerializeField] private List<Animation> trafficLights;

	// Use this for initialization
	void Start () {
        // Jumping to the clip's end with speed zero holds the bridge in the last pose of "Open".
        bridgeAnimation["Open"].time = bridgeAnimation["Open"].length;
        bridgeAnimation["Open"].speed = 0;
        bridgeAnimation.Play("Open");

	}

    protected override void ExecuteAction()
    {
        foreach (Animation trafficLight in trafficLights)
        {
            bridgeAnimation["Open"].speed = 1;
            trafficLight.Play("Open");
        }

        bridgeAnimation.Play("Close");
    }
}
