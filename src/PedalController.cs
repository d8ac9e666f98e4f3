/*
 * A touch pedal that turns red while held and green when released, raises start, finish and
 * per-frame pressing actions, and slides its button between the rest position and endPosition.
 */
using UnityEngine;
using DPCommon;
using System;

public class PedalController : FireTruckInteractiveElement {


    [SerializeField]
    private float acceleration;
    [SerializeField]
    private float deceleration;
    [SerializeField]
    private Transform button;

    private Vector3 startPosition;
    [SerializeField]
    private Transform endPosition;
    private bool usingPedal;
    private float currentPercentage;
    private float lastPercentage;

    private float buttonTargetValue;
    private float buttonCurrentValue;

    public Action OnStartPressingPedal;
    public Action OnFinishPressingPedal;
    public Action OnPressingPedal;

    protected void Start()
    {
        base.Start();
        renderer.material.color = Color.green;
        startPosition = button.transform.localPosition;
        // Read by nothing shown here; -1 is its start value.
        lastPercentage = -1;
    }

    public override void OnInteractStart(DPRaycastHit raycastHit)
    {
        renderer.material.color = Color.red;
        usingPedal = true;
        // The button eases toward fully pressed in Update.
        buttonTargetValue = 1;

        if (OnStartPressingPedal != null)
        {
            OnStartPressingPedal();
        }
    }

    public override void OnInteractEnd(DPTouch touch)
    {
        renderer.material.color = Color.green;
        usingPedal = false;
        buttonTargetValue = 0;

        if (OnFinishPressingPedal != null)
        {
            OnFinishPressingPedal();
        }
    }

    private void Update()
    {
        // Fires every frame while the pedal is held and a listener is set.
        if(usingPedal && OnPressingPedal != null)
        {
            
            OnPressingPedal();
        }

        // Closes a share of the gap each frame, about 8% at 60 fps (0.0167 × 5), so the button
        // approaches its target smoothly without a fixed end time.
        buttonCurrentValue = Mathf.Lerp(buttonCurrentValue, buttonTargetValue, Time.deltaTime * 5);
        // Linear blend from the rest position (0) to endPosition's local position (1).
        button.transform.localPosition = startPosition + (endPosition.localPosition - startPosition) * buttonCurrentValue;
    }

    public void ResetPercentage()
    {
        currentPercentage = 0;
    }
}
