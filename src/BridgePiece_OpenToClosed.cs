/*
 * Holds the bridge at the end of "Close" until the road piece's action fires. The action plays
 * "Open" and two one-shot bridge sounds placed at soundPosition.
 */
using UnityEngine;

public class BridgePiece_OpenToClosed : InteractiveRoadPiece {
    [SerializeField] private Animation bridgeAnimation;
    [SerializeField] private Transform soundPosition;


	void Start () {
        // Time at clip length with zero speed keeps the bridge in the final "Close" pose.
        bridgeAnimation["Close"].time = bridgeAnimation["Close"].length;
        bridgeAnimation["Close"].speed = 0;
        bridgeAnimation.Play("Close");
	}

    protected override void ExecuteAction()
    {
        bridgeAnimation.Play("Open");
        SoundManager.PlayOneShot("DPFF_SFX_DrivingBridgeOpen", "Sounds_RoadEnvironmentCollection", -1f, -1f, -1f, 0f, soundPosition);
        SoundManager.PlayOneShot("DPFF_SFX_DrivingBridgeOpenBell", "Sounds_RoadEnvironmentCollection", -1f, -1f, -1f, 0f, soundPosition);
    }
}
