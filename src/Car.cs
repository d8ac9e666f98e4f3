/*
 * Drives a rigidbody vehicle from steering-wheel input, a gear-limited top speed, obstacle evasion
 * reported by FireTruckWhiskers and a pull toward a target object. Update sets the speed and turns
 * the clamped wheel input into a turn rate scaled by speed. FixedUpdate adds evasion steering, may
 * correct toward the target, rotates a hidden proxy transform, then copies its position and yaw
 * back and sets the rigidbody velocity directly. The steering wheel and gear shifter singletons
 * feed steerInput and maxSpeed through events subscribed in Start, so both must exist by then.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

public class Car : MonoBehaviour
{

    /// <summary>
    /// Written by the steering-wheel event and clamped to -1..1 in Update before use.
    /// </summary>
    public float steerInput;
    private float velocity;
    /// <summary>
    /// Starts at zero and is only set by the gear-shift event, so until a gear is chosen the
    /// Forward throttle pulls the speed toward zero.
    /// </summary>
    private float maxSpeed;
    public float accel;
    /// <summary>
    /// Cached by GetEvadeDegreeSecond; FixedUpdate reads its own local of the same name.
    /// </summary>
    private FireTruckWhiskers.EvadeDirection evadeDirection;
    private FireTruckWhiskers whiskers;
    private Transform ownTransform;
    float normalDecel;
    float breakDecel;
    float steer;

    public float evadeDegreeSecondNormal = 20f;
    public float evadeDegreeSecondUrgent = 30f;
    public float breakTimeFromMaxSpeedTo0 = 2f;
    public float normalTimeFromMaxSpeedTo0 = 6f;
    public float steerDegreeSecond = 1f;
    public float heightSpeedMultiplier = 1f;
    public float angleForEmergencyPush = 80f; // if two normal evasion angle is bigger than this value 
    public float minAngleForEmergencyPush = 10f;

    public SteerDirection normalEvadeDirectionOverride;
    /// <summary>
    /// The enum values -1 and +1 serve as sign multipliers for a steering amount.
    /// </summary>
    public enum SteerDirection
    {
        None = 0,
        Left = -1,
        Right = 1,
    }

    public enum ThrottleInput
    {
        None = 0,
        Forward = 1,
        Brake = 2,
    }
    
    /// <summary>
    /// The steer input from the last Update; any nonzero value cancels normal (non-urgent) evasion.
    /// </summary>
    float lastUsedSteerInput;
    /// <summary>
    /// Temporary transform that receives each physics step's rotation before the result is copied
    /// back with only its yaw.
    /// </summary>
    Transform proxyTransform;

    public bool locked;
    public bool doubleSpeedInEditor = true;

    public float maxNormalEvadeDistance = 11f;
    public float minNormalEvadeDistance = 1f;
    public float minEmenrgencyEvadeDistance = 6f;
    public float origMaxSpeed = 20f;
    public float angleToTargetThreshold = 10f;
    public float emergencyRotateSpeed = 10f;

    public GameObject target;
    public float minDistanceToTarget;
    public float maxDistanceToTarget;
    public float speedToTarget;
    public bool angleForcedEnabled;


    // Use this for initialization
    void Start()
    {
        // Rates that stop the car from origMaxSpeed in the given times, e.g. 20 / 2 = 10 units/s²
        // braking and 20 / 6 ≈ 3.33 units/s² coasting.
        breakDecel = origMaxSpeed / breakTimeFromMaxSpeedTo0;
        normalDecel = origMaxSpeed / normalTimeFromMaxSpeedTo0;
        ownTransform = transform;
        whiskers = GetComponent<FireTruckWhiskers>();
        velocity = 0f;
        // Blocks physics spin, so rotation comes only from the proxy in FixedUpdate.
        rigidbody.maxAngularVelocity = 0;
        // The proxy is created without a parent, so OnDestroy destroys it along with this car.
        proxyTransform = new GameObject().transform;
        proxyTransform.position = ownTransform.position;
        proxyTransform.rotation = ownTransform.rotation;

        SteeringWheelCollider.Instance.OnSteeringUpdate += OnSteeringUpdateHandler;
        NewGearShifter.Instance.OnShiftingGearHandler += OnShiftingGearHandler;
    }

    void OnDestroy()
    {
        if(SteeringWheelCollider.Instance != null)
        {
            SteeringWheelCollider.Instance.OnSteeringUpdate -= OnSteeringUpdateHandler;
        }
        NewGearShifter.Instance.OnShiftingGearHandler -= OnShiftingGearHandler;
        if(proxyTransform != null)
        {
            Destroy(proxyTransform.gameObject);
        }
    }

    private void OnSteeringUpdateHandler(float steerInput)
    {
        this.steerInput = steerInput;
    }

    /// <summary>
    /// Maps the obstacle's distance from the center whisker to 1 at minNormalEvadeDistance and 0 at
    /// the front whisker distance, then scales by speed. Example: min 1, front 11, distance 6 gives
    /// 1 - 5/10 = 0.5; at velocity 10 of 20 this becomes 0.25.
    /// </summary>
    float GetPercentageForNormalEvade(Vector3 point)
    {
        
        float distance = Vector3.Distance(point, whiskers.GetCenterWhiskerPosition());
        distance = Mathf.Clamp(distance, minNormalEvadeDistance, whiskers.GetFrontWhiskerDistance());
        float percentage = 1f - (distance - minNormalEvadeDistance) / (whiskers.GetFrontWhiskerDistance() - minNormalEvadeDistance);

        percentage *= GetVelocity() / origMaxSpeed;
        return percentage;
    }

    public float GetVelocity()
    {
        return velocity;
    }

    /// <summary>
    /// Re-queries the whiskers and returns a signed turn rate in degrees per second, negative
    /// meaning left; normal evasion is dropped while the player steers, urgent evasion never is.
    /// </summary>
    float GetEvadeDegreeSecond(out Vector3 normal)
    {
        float evade = 0f;
        Vector3 nearestPoint;
        evadeDirection = whiskers.GetEvadingDirection(out normal, out nearestPoint);
        bool normalEvade = false;
        switch (evadeDirection)
        {
            case FireTruckWhiskers.EvadeDirection.Left:
                evade = -evadeDegreeSecondNormal * GetPercentageForNormalEvade(nearestPoint);
                if (lastUsedSteerInput != 0)
                {
                    evade = 0;
                }
                normalEvade = true;
                break;
            case FireTruckWhiskers.EvadeDirection.Right:
                evade = evadeDegreeSecondNormal * GetPercentageForNormalEvade(nearestPoint);
                if (lastUsedSteerInput != 0)
                {
                    evade = 0;
                }
                normalEvade = true;
                break;
            case FireTruckWhiskers.EvadeDirection.LeftUrgent:
                evade = -evadeDegreeSecondUrgent * GetPercentageForUrgent(nearestPoint);
                break;
            case FireTruckWhiskers.EvadeDirection.RightUrgent:
                evade = evadeDegreeSecondUrgent * GetPercentageForUrgent(nearestPoint);
                break;
            default:
                break;
        }
        if (normalEvade)
        {
            if (normalEvadeDirectionOverride != SteerDirection.None)
            {
                // Keeps the magnitude but forces the sign, e.g. -5 with override Right becomes +5.
                evade = Mathf.Abs(evade) * (float)normalEvadeDirectionOverride;
            }
        }
        return evade;
    }

    // Update is called once per frame
    void Update()
    {
        ThrottleInput throttleInput = ThrottleInput.Forward;
        // Brakes once the waypoint tracker reports more than 95 percent progress; otherwise the
        // throttle is always Forward.
        if (transform.GetComponent<WaypointProgressTracker>().GetProgressPercentage() > 95)
        {
            throttleInput = ThrottleInput.Brake;
        }
        
        
        switch (throttleInput)
        {
                case ThrottleInput.Forward:
                // Moves the speed toward the top speed (doubled when doubleSpeedInEditor is set)
                // by at most accel per second.
                velocity = Mathf.MoveTowards(velocity, doubleSpeedInEditor? 2*maxSpeed: maxSpeed, accel * Time.deltaTime);
                    break;
                case ThrottleInput.Brake:
                velocity = Mathf.MoveTowards(velocity, 0, breakDecel * Time.deltaTime);
                    break;
                case ThrottleInput.None:
                if (velocity > 0.0001)
                {
                    velocity = Mathf.MoveTowards(velocity, 0, normalDecel * Time.deltaTime);
                }
                break;
        }
        steerInput = Mathf.Clamp(steerInput, -1, 1);
        float velocityPercentage = velocity / origMaxSpeed;
        // Turn rate grows with speed, e.g. 1 × 0.5 × (10 / 20) = 0.25; a stopped car does not turn
        // from wheel input.
        steer = steerDegreeSecond * steerInput * velocityPercentage;
        lastUsedSteerInput = steerInput;
    }

    void FixedUpdate()
    {
        // The proxy is resynced every step so rotation builds on the car's actual pose.
        proxyTransform.rotation = ownTransform.rotation;
        proxyTransform.position = ownTransform.position;

        // Copied before CheckTargetAngle runs, so that method's change to steer only applies on a
        // later step, and Update recomputes steer every frame.
        float newSteer = steer;
        Vector3 normal;
        Vector3 nearestPoint;
        FireTruckWhiskers.EvadeDirection evadeDirection = whiskers.GetEvadingDirection(out normal, out nearestPoint);
        if (evadeDirection != FireTruckWhiskers.EvadeDirection.None)
        {
            float evadeSteer = GetEvadeDegreeSecond(out normal);
            // The evasion is in degrees a second; the turn below, like steer, is in radians.
            newSteer += evadeSteer * Mathf.Deg2Rad;
        }
        // Target correction is skipped during urgent evasion so it does not fight the obstacle
        // turn.
        if(evadeDirection != FireTruckWhiskers.EvadeDirection.LeftUrgent && evadeDirection != FireTruckWhiskers.EvadeDirection.RightUrgent)
        {
            CheckTargetAngle();
        }

        proxyTransform.RotateAroundLocal(Vector3.up, newSteer * Time.fixedDeltaTime);
        // Facing uphill slows the car and downhill speeds it up, e.g. forward.y = 0.1 with
        // multiplier 1 gives 0.9 of the speed.
        var multiplier = 1 + -proxyTransform.forward.y * heightSpeedMultiplier;
        Vector3 targetVelocity = proxyTransform.forward * (velocity * multiplier);
        if (locked)
        {
            // A velocity change equal to minus the current velocity stops the body no matter its
            // mass.
            rigidbody.AddForce(Vector3.zero - rigidbody.velocity, ForceMode.VelocityChange);
        }
        else
        {
            ownTransform.position = proxyTransform.position;
            // Only the yaw is kept, so pitch and roll from the proxy never reach the car.
            ownTransform.rotation = Quaternion.Euler(0, proxyTransform.rotation.eulerAngles.y, 0);
            // Sets the velocity straight to the target instead of accelerating, since the velocity
            // change ignores mass.
            rigidbody.AddForce(targetVelocity - rigidbody.velocity, ForceMode.VelocityChange);
        }

    }

    /// <summary>
    /// When the target lies more than 30 degrees off the nose, eases steer toward a value that
    /// grows with the excess angle; returns whether it steered.
    /// </summary>
    bool CheckTargetAngle()
    {
        float distance = Vector3.Distance(transform.position, target.transform.position);
        Vector3 targetDirection = Vector3.Normalize(target.transform.position - transform.position);
        float angle = Vector3.Angle(transform.forward, targetDirection);
        const float angleTHreshold = 30;
        if (angle > angleTHreshold)
        {
            Vector3 crossProduct = Vector3.Cross(transform.forward, targetDirection);
            // Example: 80 degrees off gives (80 - 30) / 50 = 1; 55 degrees gives 0.5.
            float normalizedAngle = (angle - angleTHreshold) / 50f;
            // With Unity's y-up axes a positive cross y means the target is to the right, which a
            // positive turn about up follows.
            float steerDriection = crossProduct.y > 0? 1: -1;
            steerDriection *= normalizedAngle;
            steer = Mathf.MoveTowards(steer, steerDriection, Time.deltaTime * emergencyRotateSpeed);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Like the normal percentage, but it runs from minEmenrgencyEvadeDistance to the side whisker
    /// distance and is not scaled by speed.
    /// </summary>
    float GetPercentageForUrgent(Vector3 point)
    {

        float distance = Vector3.Distance(point, whiskers.GetCenterWhiskerPosition());
        distance = Mathf.Clamp(distance, minEmenrgencyEvadeDistance, whiskers.GetSideWhiskerDistance());
        float percentage = 1f - (distance - minEmenrgencyEvadeDistance) / (whiskers.GetSideWhiskerDistance() - minEmenrgencyEvadeDistance);
        return percentage;
    }

    void OnShiftingGearHandler(float percentage)
    {
        // The shifter's percentage sets the share of origMaxSpeed allowed, e.g. 0.5 × 20 = 10.
        maxSpeed = origMaxSpeed * percentage;
    }
}
