/*
 * Raises OnTriggered when another object that carries a MapTrigger enters this trigger collider.
 */
using UnityEngine;

public class MapTrigger : MonoBehaviour
{
    public event MapTriggerHandler OnTriggered;
    public delegate void MapTriggerHandler();

    private void OnTriggerEnter(Collider collider)
    {
        // The other collider must also have a MapTrigger, and the event is raised only when it has
        // subscribers.
        if (collider.GetComponent<MapTrigger>() != null && OnTriggered != null)
        {
            OnTriggered();
        }
    }
}
