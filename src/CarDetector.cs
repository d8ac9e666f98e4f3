/*
 * When an object carrying a CustomWaypointProgressTracker enters this trigger, asks the
 * InteractiveRoadPiece on the parent to try its event. Other colliders, and parents without that
 * component, are ignored.
 */
using UnityEngine;

public class CarDetector : MonoBehaviour {

    void OnTriggerEnter(Collider collider)
    {
        if (collider.GetComponent<UnityStandardAssets.Utility.CustomWaypointProgressTracker>() != null)
        {
            InteractiveRoadPiece interactiveRoadPiece = transform.parent.GetComponent<InteractiveRoadPiece>();

            if (interactiveRoadPiece != null)
            {
                interactiveRoadPiece.TryTriggerEvent();
            }
        }
    }
}
