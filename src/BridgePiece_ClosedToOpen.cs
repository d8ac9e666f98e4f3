/*
 * Holds the bridge at the last frame of "Open" until the road piece's action fires. The action
 * plays "Close" along with two bridge sounds positioned at soundPosition.
 */
using UnityEngine;

public class BridgePiece_ClosedToOpen : InteractiveRoadPiece {
    [SerializeField] private Animation bridgeAnimation;
    [SerializeField] private Transform soundPosition;

	// Use this for initialization
	void Start () {
        // Setting time to the clip length and speed to zero freezes the pose at the end of "Open".
        bridgeAnimation["Open"].time = bridgeAnimation["Open"].length;
        bridgeAnimation["Open"].speed = 0;
        bridgeAnimation.Play("Open");

	}

    protected override void ExecuteAction()
    {
        bridgeAnimation.Play("Close");
        SoundManager.Play("DPFF_SFX_DrivingBridgeOpen", "Sounds_RoadEnvironmentCollection", -1f, -1f, -1f, 0f, soundPosition);
        SoundManager.Play("DPFF_SFX_DrivingBridgeOpenBell", "Sounds_RoadEnvironmentCollection", -1f, -1f, -1f, 0f, soundPosition);
    }
}
