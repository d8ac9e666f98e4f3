using DPCommon;
using UnityEngine;

/// <summary>
/// Moves the button toward its pressed position while held and keeps the horn sounding.
/// </summary>
public class HornController : FireTruckInteractiveElement {
    [SerializeField]
    private Transform button;
    private Vector3 startPosition;
    [SerializeField]
    private Transform endPosition;
    [SerializeField]
    private float movementSpeed = 10f;

    private float buttonCurrentValue;
    private float buttonTargetValue;
    private AudioSource hornSound;

    private void Start() {
        // The base Start is needed to hook up the touch events and create the finger list.
        base.Start();
        startPosition = button.transform.localPosition;
    }

    public override void OnInteractStart(DPRaycastHit raycastHit) {
        buttonTargetValue = 1;
        // Play gives null while the horn still sounds from the last press; the check below keeps
        // that source then.
        hornSound = SoundManager.Play("DPFF_SFX_TruckHorn", "Sounds_RoadTruckCollection") ?? hornSound;
    }
    public override void OnInteractEnd(DPTouch touch) {
        buttonTargetValue = 0;
    }

    void Update() {
        if (buttonTargetValue != buttonCurrentValue) {
            // Lerp eases the value toward the target; the step scales with frame time times
            // movementSpeed.
            buttonCurrentValue = Mathf.Lerp(buttonCurrentValue, buttonTargetValue, Time.deltaTime * movementSpeed);
            button.transform.localPosition = startPosition + (endPosition.localPosition - startPosition) * buttonCurrentValue;
        }

        // Replays the horn while held once the clip ends, and checks the new source from then on.
        if (hornSound != null && !hornSound.isPlaying && buttonTargetValue == 1) {
            hornSound = SoundManager.Play("DPFF_SFX_TruckHorn", "Sounds_RoadTruckCollection");
        }
    }
}
