/*
 * Turns touches on this object into paired start and end callbacks for subclasses. A press on the
 * object's raycast receiver starts an interaction and records the finger. A later release of that
 * same finger, reported by the global touch sender, ends it.
 */
using DPCommon;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(DPRaycastReceiver))]
public class FireTruckInteractiveElement : MonoBehaviour {
    private DPRaycastReceiver touchReceiver;
    /// <summary>
    /// Finger ids that pressed this object and have not been released yet; releases by any other
    /// finger are ignored.
    /// </summary>
    private List<int> currentFingers;

    protected void Start() {
        touchReceiver = GetComponent<DPRaycastReceiver>();
        touchReceiver.OnTouch += OnTouchDownHandler;
        DPTouchEventSender.Instance.OnTouchUp += HandleOnTouchUp;
        currentFingers = new List<int>();
    }

    private void OnDestroy() {
        touchReceiver.OnTouch -= OnTouchDownHandler;
        DPTouchEventSender.Instance.OnTouchUp -= HandleOnTouchUp;
    }
    private void OnTouchDownHandler(DPRaycastHit raycastHit) {
        // Start fires on every hit, even for a finger already recorded, while its id is stored
        // only once.
        OnInteractStart(raycastHit);
        if (!currentFingers.Contains(raycastHit.touch.fingerId)) {
            currentFingers.Add(raycastHit.touch.fingerId);
        }
    }
    private void HandleOnTouchUp(DPTouch touch) {
        if (currentFingers.Contains(touch.fingerId)) {
            currentFingers.Remove(touch.fingerId);
            OnInteractEnd(touch);
        }
    }

    public virtual void OnInteractStart(DPRaycastHit raycastHit) {
        
    }
    public virtual void OnInteractEnd(DPTouch touch) {

    }
    
}
