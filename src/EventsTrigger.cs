/*
 * When an object named "target" enters the required box collider, sends every configured road
 * event to the RoadEventsManager singleton, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class EventsTrigger : MonoBehaviour
{
    [SerializeField] private List<RoadEventsManager.RoadEvent> eventsCollection;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "target")
        {
            foreach (RoadEventsManager.RoadEvent roadEvent in eventsCollection)
            {
                RoadEventsManager.Instance.SendRoadEvent(roadEvent);
            }
        }
    }
}
