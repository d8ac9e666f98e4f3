/*
 * Drives a "turningValue" parameter on two passenger animators from the fire truck's drift events,
 * easing the value toward the latest target each frame. Start subscribes and OnDestroy
 * unsubscribes on the same FireTruckDriving2 instance.
 */
using UnityEngine;

public class AnimalsInFireTruck : MonoBehaviour
{
    [SerializeField] private Animator passenger1;
    [SerializeField] private Animator passenger2;
    [SerializeField] private float maxRotation;
    private float currentTurningValue;
    private float targetTurningValue;
    private bool driftingEnabled = true;

    void Start()
    {
        FireTruckDriving2.Instance.OnDriftingEvent += OnDriftingEventHandler;
    }

    void OnDestroy()
    {
        FireTruckDriving2.Instance.OnDriftingEvent -= OnDriftingEventHandler;
    }

    private void OnDriftingEventHandler(float degrees)
    {
        degrees = Mathf.Clamp(degrees, -maxRotation, maxRotation);
        // Squaring the angle while keeping its sign maps it to -1..1 with a soft start: with
        // maxRotation 30, 15 degrees gives 15*15/30/30 = 0.25.
        this.targetTurningValue = Mathf.Abs(degrees) * degrees / maxRotation / maxRotation;
    }

    void Update()
    {
        if (currentTurningValue != targetTurningValue)
        {
            // The value moves at most one unit per second, so a full swing from -1 to 1 takes two
            // seconds.
            currentTurningValue = Mathf.MoveTowards(currentTurningValue, targetTurningValue, Time.deltaTime);
            passenger1.SetFloat("turningValue", currentTurningValue);
            passenger2.SetFloat("turningValue", currentTurningValue);
        }
    }
}
