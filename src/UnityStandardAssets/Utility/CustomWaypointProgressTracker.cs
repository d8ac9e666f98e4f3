/*
 * Moves this object along a WaypointCircuit by percentage, at a speed pushed in by
 * FireTruckDriving2's speed events. OnArrived is raised once the percentage reaches 100.
 * SetCircuit must be called before any movement: it activates the object and sets the step scale
 * from the circuit length. SetStartPercentage can place the object partway along the route.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class CustomWaypointProgressTracker : MonoBehaviour
    {
        private WaypointCircuit circuit;
        private float speed;
        [SerializeField] private GameObject speedModifier;
        private float maxSpeed;
        private float progressDistance;
        private int progressNum;
        private Vector3 lastPosition;
        private float currentTrackPercentage;
        private float delta;

        public Action OnArrived;

        public void SetCircuit(WaypointCircuit circuit)
        {
            this.circuit = circuit;
            gameObject.SetActive(true);

            // Scales each step inversely to the circuit's length, so at the same speed a longer
            // circuit is crossed more slowly.
            delta = 1/circuit.Length;
        }

        public void SetStartPercentage(float startPercentage)
        {
            currentTrackPercentage = startPercentage;
        }

        public float GetCircuitLength()
        {
            return this.circuit.Length;
        }

        void Start()
        {
            // speed starts at zero and changes only through this event, so without a speedModifier
            // the tracker never advances.
            if (speedModifier != null)
            {
                speedModifier.GetComponent<FireTruckDriving2>().OnSpeedChangeEvent += new FireTruckDriving2.OnSpeedChange(OnSpeedChangeHandler);
            }
        }

        void OnSpeedChangeHandler(float speed)
        {
            this.speed = speed;
        }

        void Update()
        {
            if (currentTrackPercentage < 100f)
            {
                if (circuit != null)
                {
                    var currentPoint = circuit.GetRoutePointByPercentage(currentTrackPercentage);

                    // The position is read before the step, so the object shows the point for the
                    // percentage it held at the start of the frame.
                    transform.position = currentPoint.position;

                    // MoveTowards never passes 100, so the percentage lands exactly on 100 and the
                    // arrival branch is reached.
                    currentTrackPercentage = Mathf.MoveTowards(currentTrackPercentage, 100f, Time.deltaTime * delta * speed);

                    // The heading stops updating beyond 99 percent, so the object keeps its last
                    // heading over the final stretch.
                    if (currentTrackPercentage < 99f)
                        transform.rotation = Quaternion.LookRotation(currentPoint.direction);
                }
            }
            else if (currentTrackPercentage >= 100f)
            {
                // This branch runs on every Update while the percentage is at 100, so OnArrived is
                // raised repeatedly, not just once.
                ReachDestination();
            }
        }

        private void ReachDestination()
        {
            if (OnArrived != null)
            {
                OnArrived.Invoke();
            }
        }

        void OnDrawGizmos()
        {
            if (Application.isPlaying && circuit != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(circuit.GetRoutePosition(progressDistance), 1);
                Gizmos.color = Color.yellow;
            }
        }

        void OnDestroy()
        {
            if (speedModifier != null)
            {
                // A new delegate of the same method equals the one added in Start, so this removes
                // that subscription.
                speedModifier.GetComponent<FireTruckDriving2>().OnSpeedChangeEvent -= new FireTruckDriving2.OnSpeedChange(OnSpeedChangeHandler);
            }
        }
    }
}
