/*
 * Runs the subclass action on the first TryTriggerEvent call only; later calls do nothing.
 */
using UnityEngine;

public class InteractiveRoadPiece : MonoBehaviour {
    bool eventTriggered;
    public void TryTriggerEvent() {
        if (!eventTriggered) {
            ExecuteAction();
            eventTriggered = true;
        }
    }

    protected virtual void ExecuteAction() {

    }
}
