/*
 * Freezes the bridge at the final frame of its "Close" clip; this piece has no action.
 */
using UnityEngine;

public class BridgePiece_OpenStatic : MonoBehaviour {
    [SerializeField] private Animation bridgeAnimation;

	// Use this for initialization
	void Start ()
    {
        bridgeAnimation["Close"].time = bridgeAnimation["Close"].length;
        bridgeAnimation["Close"].speed = 0;
        bridgeAnimation.Play("Close");
	}
}
